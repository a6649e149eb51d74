using System.Collections.Generic;
using System.Xml.Linq;

namespace DDT_ForbiddenCharacters
{
    /// <summary>
    /// One reported character with its place in the scanned file; the values are fixed once the
    /// object is built.
    /// </summary>
    public class DDT_ForbiddenChar
    {
        #region Structure
        /// <summary>
        /// These element names set the layout of the output XML, so renaming one changes the file
        /// format for its readers.
        /// </summary>
        private struct ELEMENTS
        {
            internal struct NAMES
            {
                internal const string Line = "LINE";
                internal const string Position = "POSITION";
                internal const string Char = "CHARACTER";
            }
        }
        #endregion

        #region Constants
        internal const string ELEMENT_NAME = "FORBIDDEN-CHARACTER";
        #endregion

        /// <summary>
        /// Get the line number of first occurrence in document.
        /// </summary>
        public int LineNumber { get; private set; }
        /// <summary>
        /// Get the position of first occurrence in the line.
        /// </summary>
        public int PositionNumber { get; private set; }
        /// <summary>
        /// Get the forbidden character.
        /// </summary>
        public char ForbiddenCharacter { get; private set; }

        #region Constructor
        internal DDT_ForbiddenChar(int lineNb, int positionNb, char forbiddenChar)
        {
            LineNumber = lineNb;
            PositionNumber = positionNb;
            ForbiddenCharacter = forbiddenChar;
        }
        #endregion

        #region XML file
        /// <summary>
        /// Serializes of the current instance into an XML element.
        /// </summary>
        internal XElement ToXml()
        {
            // Children are added in the order line, position, character, and each value is written
            // as element text.
            XElement element = new XElement(ELEMENT_NAME);

            element.Add(new XElement(ELEMENTS.NAMES.Line, LineNumber.ToString()));
            element.Add(new XElement(ELEMENTS.NAMES.Position, PositionNumber.ToString()));
            element.Add(new XElement(ELEMENTS.NAMES.Char, ForbiddenCharacter));

            return element;
        }
        #endregion
    }

    /// <summary>
    /// List of forbidden characters.
    /// </summary>
    public class DDT_ForbiddenChars
    {
        #region Constants
        internal const string ELEMENT_NAME = "FORBIDDEN-CHARACTERS";
        #endregion

        #region Private fields
        /// <summary>
        /// Kept in insertion order, which is the order the scan found the characters; outside code
        /// sees it only read-only through GetList.
        /// </summary>
        private List<DDT_ForbiddenChar> _forbiddenChars;
        #endregion

        #region Properties
        /// <summary>
        /// Get the list.
        /// </summary>
        internal IList<DDT_ForbiddenChar> GetList { get => _forbiddenChars.AsReadOnly(); }
        #endregion

        #region Constructor
        internal DDT_ForbiddenChars()
        {
            _forbiddenChars = new List<DDT_ForbiddenChar>();
        }
        #endregion

        #region Add
        /// <summary>
        /// Add a forbidden character.
        /// </summary>
        internal void Add(int lineNumber, int positionNumber, char forbiddenChar)
        {
            // Entries are not merged, so a character repeated on a line gives one entry per
            // occurrence.
            _forbiddenChars.Add(new DDT_ForbiddenChar(lineNumber, positionNumber, forbiddenChar));
        }
        #endregion

        #region XML file
        /// <summary>
        /// Serializes of the current instance into an XML element.
        /// </summary>
        internal XElement ToXml()
        {
            // When nothing was recorded this stays null and no empty root element is produced, so
            // callers must check before using the result.
            XElement element = null;

            if (_forbiddenChars.Count > 0)
            {
                element = new XElement(ELEMENT_NAME);

                foreach (DDT_ForbiddenChar character in _forbiddenChars)
                {
                    element.Add(character.ToXml());
                }
            }

            return element;
        }
        #endregion
    }
}
