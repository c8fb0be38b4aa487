namespace WPFPropertiesPanel.ViewModel
{
    /// <summary>
    /// A combo box entry for a callout shape.
    /// </summary>
    public class CalloutShapeComboBoxItem
    {
        public CalloutShapeComboBoxItem(string fileName, string shape, string type)
        {
            // The comparison is exact and case-sensitive. For "remix" entries, the shape name is
            // also used as the file name that sets the shape.
            if (type == "remix")
            {
                CalloutFileName = shape;
            }
            else
            {
                CalloutFileName = fileName;
            }

            CalloutShape = shape;
            Type = type;
        }

        public string CalloutShape { get; set; }        //Used for NAME/LABEL in combo box
        public string CalloutFileName { get; set; }     //Used as image in combo box AND to set shape
        public string Type { get; set; }
    }
}
