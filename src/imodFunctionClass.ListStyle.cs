namespace evvotra
{
    using Microsoft.Office.Interop.Word;

    public partial class imodFunctionClass
    {
        /// <summary>
        /// The numbered heading style made from a paragraph style: the document's style named
        /// "1.1. " and the base style's name, added the first time it is asked for.
        /// </summary>
        public Style GetNumberedListStyle(Style baseStyle)
        {
            Styles styles = Globals.ThisAddIn.Application.ActiveDocument.Styles;
            string name = "1.1. " + baseStyle.NameLocal;
            foreach (Style style in styles)
                if (style.NameLocal == name) return style;
            return styles.Add(name);
        }
    }
}
