using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using BelveNex.Plugins.SharePoint.Constructs;
using BelveNex.Plugins.UI.WPF;
using System.Reflection;
using BelveNex.Utilities.UI.Attributes;

namespace BelveNex.Plugins.SharePoint.UI.Controls
{
    /// <summary>
    /// Interaction logic for CheckedCmbBox.xaml
    /// </summary>
    public partial class CheckedCmbBox : UserControl, INotifyPropertyChanged
    {
        // collection used to hold action name and action lists
        private ObservableCollection<string> _TextCollection;
        private ObservableCollection<string> _EnumCollection;
        private ObservableCollection<PermissionDataObject> _CmbBoxList;
        private string _CmbBoxText = string.Empty;


        public CheckedCmbBox()
        {
            // this is a data dependant user control - hence the following line are added
            InitializeComponent();
            // The control binds to itself, so the XAML bindings to CmbBoxList and CmbBoxText read
            // these properties, not an outside view model.
            this.DataContext = this; //tell xml where to find the data
        }

        // event notification system scanning for any changes in the overlaid properties - if so, notification event is raised
        public event PropertyChangedEventHandler PropertyChanged;
        public void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public ActivityPropertyPane ParentPropertyPane { get; set; }

        public string CmbBoxText
        {
            get
            {
                return _CmbBoxText;
            }
            set
            {
                _CmbBoxText = value;
                RaisePropertyChanged("CmbBoxText");
            }
        }

        public ObservableCollection<string> TextCollection
        {
            get
            {
                if (_TextCollection == null)
                {
                    _TextCollection = new ObservableCollection<string>();
                }
                return _TextCollection;
            }
            set
            {
                // Setting a collection raises no change notice, so bindings to the old instance
                // are not refreshed.
                if (value != _TextCollection) _TextCollection = value;
            }
        }

        public ObservableCollection<string> EnumCollection
        {
            get
            {
                if (_EnumCollection == null)
                {
                    _EnumCollection = new ObservableCollection<string>();
                }
                return _EnumCollection;
            }
            set
            {
                if (value != _EnumCollection) _EnumCollection = value;
            }
        }

        public ObservableCollection<PermissionDataObject> CmbBoxList
        {
            get
            {
                if (_CmbBoxList == null)
                {
                    _CmbBoxList = new ObservableCollection<PermissionDataObject>();
                }
                return _CmbBoxList;
            }
            set
            {
                if (value != _CmbBoxList) _CmbBoxList = value;
            }
        }

        /// <summary>
        /// Rebuilds the choices from the enum's public static fields, then checks the ones named in
        /// argCmbText. Any error is swallowed, so a failure leaves the list partly filled.
        /// </summary>
        public void Load(Type tEnum, string argCmbText)
        {
            // the label of each enum value is taken from its EnumMarkupAttribute
            try
            {
                CmbBoxList.Clear();
                FieldInfo[] fields = tEnum.GetFields(BindingFlags.Static | BindingFlags.Public);
                foreach (FieldInfo field in fields)
                {
                    var customAttributes = (EnumMarkupAttribute[])field.GetCustomAttributes(typeof(EnumMarkupAttribute), false);
                    EnumMarkupAttribute attribute = null;
                    if (customAttributes != null && customAttributes.Length > 0)
                        attribute = customAttributes[0];

                    if (attribute != null && attribute.HideFromLists)
                        continue;

                    string label = attribute != null ? EnumMarkupAttribute.GetLabel(field, attribute) : null;
                    var enumValue = field.GetValue(null);

                    if (label == null)
                        label = enumValue.ToString();

                    CmbBoxList.Add(new PermissionDataObject { EnumValue = enumValue, DisplayString = label });
                }


                //if the incoming CmbBox has anything in it, convert it to a list that will populate the checkbox list
                if (!string.IsNullOrWhiteSpace(argCmbText))
                {
                    // Text holding % is kept as it is and no boxes are checked, since it is
                    // treated as an expression rather than a list of names.
                    CmbBoxText = argCmbText;

                    if (!argCmbText.Contains("%"))
                    {
                        // from the combo textbox, check off the items
                        TextCollection.Clear();
                        EnumCollection.Clear();
                        CmbBoxText = string.Empty;


                        // this depends on there being a comma delimiter.
                        string[] strList = argCmbText.Split(',');
                        foreach (string strItem in strList)
                        {
                            //if no text is present, this will not get called.
                            try
                            {
                                // Single throws when no item or more than one matches; the empty
                                // catch then skips that name, so unknown names are dropped
                                // quietly.
                                var pdo = CmbBoxList.Single(x => ((Enum)x.EnumValue).ToString().ToLower() == strItem.Trim().ToLower());
                                //find the item and highlight it.
                                foreach(PermissionDataObject item in CmbBoxList)
                                {
                                    // locate the exact match (EnumValue is same)
                                    if (item.EnumValue == pdo.EnumValue)
                                    {
                                        item.IsChecked = true;
                                        TextCollection.Add(item.DisplayString);
                                        EnumCollection.Add(((Enum)item.EnumValue).ToString());
                                    }
                                }
                            }
                            catch
                            { }

                        }
                        // Rebuilds the shown text from the display labels, so stored enum names
                        // come back as labels.
                        PopulateCmbBoxText();
                    }
                }
                else
                {
                    // Empty text clears what an earlier load left, so Save then returns nothing.
                    TextCollection.Clear();
                    EnumCollection.Clear();
                    CmbBoxText = string.Empty;
                }
            }
            catch
            { }
        }

        public string Save()
        {
            // Re-reads the checks from the current text first, so typed edits count even if the
            // drop-down was never opened.
            FromCmbboxText2List();  // in case the text was updated directly

            // for each item, save the corresponding Enum Value
            string result = string.Empty;

            // For a list, the result is comma-and-space separated enum names, for example "Read,
            // Edit"; text holding % is saved unchanged.
            if (!CmbBoxText.Contains("%"))
            {
                foreach (var item in EnumCollection)
                {
                    if (string.IsNullOrEmpty(result))
                        result = item;
                    else
                        result = result + ", " + item;
                }
            }
            else
            {
                result = CmbBoxText;
            }

            return result;
        }


        // this function is to update the enum collection in case the text is updated directly in the action or output file.
        // this function was originally used to populate the TextCollection only, by design. the reason being is that
        // the Text Collection and the Cboobox.Text are not directly linked. though when the textbox is displayed, the itemsource is the textcollection.
        // When the outside file is edited, the Cmbbox.Text is populated. this needs to work both ways. the 2 collections - texcollection and enumCollection
        // only hold the checked items. the List<PermissionDataObject> holds all of the items. therefore, a lookup is performed between the incoming text string
        // and the pdo list, based upon the displaystring.
        private void FromCmbboxText2List()
        {
            // reset everything
            foreach (PermissionDataObject item in CmbBoxList)
            {
                item.IsChecked = false;
                // Clearing inside the loop repeats on every pass; with an empty CmbBoxList the
                // collections are not cleared at all.
                TextCollection.Clear();
                EnumCollection.Clear();
            }
            
            if (!string.IsNullOrWhiteSpace(CmbBoxText))
            {
                //string parse to acquire decimals
                if (!CmbBoxText.Contains("%"))
                {
                    string[] strList = CmbBoxText.Split(',');
                    foreach (string strItem in strList)
                    {
                        try
                        {
                            //find the corresponding pdo in the enum
                            var pdo = CmbBoxList.Single(x => x.DisplayString.ToLower() == strItem.Trim().ToLower());
                            //find the item and highlight it.
                            foreach (PermissionDataObject item in CmbBoxList)
                            {
                                // locate the exact match (EnumValue is same)
                                if (item.EnumValue == pdo.EnumValue)
                                {
                                    item.IsChecked = true;
                                    // The duplicate check keeps "Read, Read" from adding the same
                                    // item twice.
                                    if (!TextCollection.Contains(item.DisplayString))
                                    {
                                        TextCollection.Add(item.DisplayString);
                                        EnumCollection.Add(((Enum)item.EnumValue).ToString());
                                    }
                                }
                            }
                        }
                        catch
                        { }
                    }
                }
            }
        }


        private void CheckCmbBox_DropDownOpened(object sender, EventArgs e)
        {

            // Syncs the checkboxes with any typed text before the list is shown.
            FromCmbboxText2List();
        }


        /// <summary>
        /// This function runs every time the DropDown is closed.
        /// </summary>
        /// <param name="sender">ComboBox object proviedd in Show Method</param>
        /// <param name="e">Event Object provided in Show Method</param>
        private void CmbBox_DropDownClosed(Object sender, EventArgs e)
        {
            try
            {
                //reset values for re-evaluation.
                TextCollection.Clear();
                EnumCollection.Clear();

                foreach (PermissionDataObject item in CmbBoxList)
                {
                    if (item.IsChecked == true)
                    {
                        if (!TextCollection.Contains(item.DisplayString))
                        {
                            TextCollection.Add(item.DisplayString);
                            EnumCollection.Add(((Enum)item.EnumValue).ToString());
                        }
                    }
                }
            }
            catch
            {
                //intentionally bare try-catch block (sometimes, the enum cannot be found on the nagative side)
            }

            // An empty selection clears the text only when it holds no expression, so a %
            // expression survives closing the drop-down.
            if (TextCollection.Count > 0)
                PopulateCmbBoxText();
            else if (!CmbBoxText.Contains("%"))
            {
                //for some reason, the UI and the action file/output file are not synchronized here - forcing it to not allow null values. (desired behaviour)
                CmbBoxText = string.Empty;
            }

        }

        private void PopulateCmbBoxText()
        {
            CmbBoxText = string.Empty;
            foreach (string item in TextCollection)
            {
                if (string.IsNullOrEmpty(CmbBoxText))
                    CmbBoxText = item;
                else
                    CmbBoxText = CmbBoxText + ", " + item;
            }
        }

        private void CheckCmbBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cmb = sender as ComboBox;
            if (null == cmb) return; //return if there is nothing there
            if (cmb.SelectedItem != null) //if a selection was made
            {
                // Clear the SelectedItem because we don't really use it and FYI SelectedItem
                // overrides the Text property for the display in the combobox.  By clearing
                // the SelectedItem we can then modify the .Text property as we see fit
                cmb.SelectedItem = null;

                //Update the Text property binding
                // Because the default focus on screen load is the combobox
                // the new text will not be forced in as we want since the 
                // user has not clicked away yet.  So we need to add an event when 
                // the user does interact with a different control.  The LayoutUpdated
                // event of the textblock seems a natural candidate since we will be 
                // interacting with another one of that property.

                //Declare a null event handler for the text property
                EventHandler handler = null;

                //Assign a method to the handler
                handler = delegate (object o, EventArgs ev)
                {
                    // Force the update of the Text property on the target binding
                    cmb.GetBindingExpression(ComboBox.TextProperty).UpdateTarget();

                    //remove the event after its executed so we are not keeping additional event handlers around
                    cmb.LayoutUpdated -= handler;
                };

                // now add the event handler method to the handler which is also called handler because it is the handler's method
                cmb.LayoutUpdated += handler;

            }



        }

    }

}
