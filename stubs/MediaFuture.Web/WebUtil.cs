// Stand-in for the host's MediaFuture.Web library (the real one cannot be had): the web helpers the plug-in calls.
using System.Web.UI.WebControls;

namespace MediaFuture.Web
{
    public static class WebUtil
    {
        /// <summary>
        /// Selects the item with the value, adding it with the text when the list does not hold it.
        /// </summary>
        public static void SelectListItemByValue(ListControl list, string text, string value)
        {
            var item = list.Items.FindByValue(value);
            if (item == null)
            {
                item = new ListItem(text, value);
                list.Items.Add(item);
            }
            list.ClearSelection();
            item.Selected = true;
        }
    }
}
