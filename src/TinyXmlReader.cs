using System;
using System.Collections.Generic;

/// <summary>
/// Forward-only reader. Each Read moves to the next tag and sets tagName, isOpeningTag and content.
/// </summary>
public class TinyXmlReader
{
    public bool isOpeningTag = false;
    public string tagName = string.Empty;
    public string content = string.Empty;
    private string xmlString = string.Empty;
    private int idx = 0;

    public TinyXmlReader(string newXmlString)
    {
        this.xmlString = newXmlString;
    }

    private int IndexOf(char _c, int _i)
    {
        for (int i = _i; i < xmlString.Length; i++) if (xmlString[i] == _c) return i;
        return -1;
    }

    /// <summary>
    /// Reads and gets next tag, from the current position.
    /// </summary>
    public bool Read()
    {
        // Find next starting tag.
        if (idx > -1) idx = xmlString.IndexOf("<", idx);
        // After no '<' is left, idx stays -1 and later calls return false without searching.
        if (idx == -1) return false;
        idx++;

        // Find the end of the tag.
        int endIdx = IndexOf('>', idx);
        int endIdx2 = IndexOf(' ', idx);
        // The name ends at the first space or '>', whichever comes first, so `<item id="1">` gives
        // "item".
        if (endIdx2 == -1 || endIdx < endIdx2) endIdx2 = endIdx;
        if (endIdx == -1) return false;

        // Store and remove this starting tag in xml.
        tagName = xmlString.Substring(idx, endIdx2 - idx);
        idx = endIdx;  // Needs to be left here because for <tags></tags>, the content is blank.

        // Check if ending tag.
        if (tagName.StartsWith("/"))
        {
            isOpeningTag = false;
            tagName = tagName.Remove(0, 1);
        }
        else
        {
            isOpeningTag = true;
        }

        // Gets tag content.
        if (isOpeningTag)
        {
            // Content is the trimmed raw text up to the first "</name", child markup included.
            // Without a closing tag the read fails.
            int endTag = xmlString.IndexOf("</" + tagName, idx);
            if (endTag == -1) return false;
            content = xmlString.Substring(idx + 1, endTag - idx - 1);
            content = content.Trim();
        }

        // Tell the caller whether there is more to read.
        return true;
    }

    /// <summary>
    /// Reads untill an ending tag of the specified type is found.
    /// You can omit making your own loop, by using this function.
    /// </summary>
    /// <param name="endingTag">Tag on which to stop reading. Example for reading all xml: Read("configuration")</param>
    public bool Read(string endingTag)
    {
        bool result = Read();
        // Returns false on the closing tag of endingTag, which ends a caller's while loop.
        if (tagName == endingTag && isOpeningTag == false) result = false;
        return result;
    }

}
