using System;
using System.Text;

namespace DradeZa.Listtool.PdfSharp
{
    /// <summary>
    /// This class is used to parse the lines for :
    ///  1) Link tags, which are surronded by LINK_TEXT, LINK_URL, LINK_END
    ///  1) Plain text
    /// </summary>
    public class TextLinkParser
    {
        const string LINK_START = "<link_text>";
        const string LINK_URL = "<link_url>";
        const string LINK_END = "<link_end>";

        string _line;
        // character by character position
        int _pos;
        // link text for the current link tag. To set after the LINK_TEXT and before the LNK_URL
        string _linkLabel;

        public TextLinkParser(string line)
        {
            _line = line;
            _pos = 0;
        }

        /// <summary>
        /// Get next text or URL item in line.
        /// The mecahnism is a kind of scanner with a current position
        /// </summary>
        /// <param name="isLink">true if we are in a URL tag </param>
        /// <param name="url">Url value</param>
        /// <returns>
        /// When inside the link markup (LINK_TEXT... LINK_END), returns
        ///  - the link text if one was given before the LINK_URL
        ///  - the URL otherwise
        ///
        ///  In the other case returns the text, because we are outsite of the link markup
        /// </returns>
        public string GetNextItem(out bool isLink, out string url)
        {
            isLink = false;
            url = string.Empty;

            int linkStart = _line.IndexOf(LINK_START, _pos, StringComparison.InvariantCulture);
            int linkUrl = _line.IndexOf(LINK_URL, _pos, StringComparison.InvariantCulture);

            // A link start sitting at the current position with no URL tag after it is treated as
            // plain text, and the rest of the line is returned in one piece.
            if (linkStart >= 0 && linkStart <= _pos && linkUrl < linkStart)
            {
                var pos = _pos;
                // ERROR no url found, send the remaining text
                _pos = _line.Length;

                return _line.Substring(pos);
            }
            // Plain text up to the next link start, when no URL tag comes before it.
            if ((linkStart < linkUrl || linkUrl == -1) && linkStart > _pos)
            {
                // text before link
                var pos = _pos;
                _pos = linkStart;
                return _line.Substring(pos, linkStart - pos);
            }
            // Stores the label and moves to the URL tag. The recursive call then takes the link
            // branch and returns that label with its URL.
            if (linkStart < linkUrl && linkStart != -1)
            {
                // link but before URL
                _linkLabel = _line.Substring(linkStart + LINK_START.Length, linkUrl - linkStart - LINK_START.Length);
                _pos = linkUrl;

                // next item
                return GetNextItem(out isLink, out url);
            }
            if (linkUrl == -1)
            {
                // no more link
                var pos = _pos;
                _pos = _line.Length;
                return _line.Substring(pos);
            }
            // A URL tag without a preceding label still ends the plain text in front of it.
            if (linkUrl > _pos)
            {
                // text before link
                var pos = _pos;
                _pos = linkUrl;
                return _line.Substring(pos, linkUrl - pos);
            }

            // link begin
            var linkBegin = _pos;
            var linkEnd = _line.IndexOf(LINK_END, linkUrl, StringComparison.InvariantCulture);
            // Without an end tag, the URL runs to the end of the line. _pos then goes past Length,
            // so HasMoreItems returns false.
            if (linkEnd <= linkUrl)
            {
                linkEnd = _line.Length;
            }
            _pos = linkEnd + LINK_END.Length;
            isLink = true;
            // Here linkUrl equals _pos, so linkBegin marks the URL tag. For example,
            // "<link_url>abc<link_end>" gives url "abc".
            url = _line.Substring(linkBegin + LINK_URL.Length, linkEnd - linkUrl - LINK_URL.Length);
            if (string.IsNullOrEmpty(_linkLabel))
            {
                return url;
            }
            var label = _linkLabel;
            // Clearing the label keeps it from being applied to a later link that has no label of
            // its own.
            _linkLabel = "";
            return label;
        }


        public bool HasMoreItems()
        {
            return _pos < _line.Length;
        }
        /// <summary>
        /// Links add only their label, or their URL when they have no label, so all markup is
        /// dropped from the output.
        /// </summary>
        public string GetOutputString()
        {
            var sb = new StringBuilder(_line.Length);
            while (HasMoreItems())
            {
                bool isLink;
                string url;
                string text = GetNextItem(out isLink, out url);
                if (!isLink)
                {
                    sb.Append(text);
                }
                else
                {
                    sb.Append(text);
                }
            }
            return sb.ToString();
        }


        /// <summary>
        /// Rescans from the start so items can be read again.
        /// </summary>
        public void ResetParser()
        {
            _pos = 0;
        }
    }
}
