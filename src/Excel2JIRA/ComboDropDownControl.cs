/*
 * Declares a parameterless close callback type and an interface exposing display text and that
 * callback.
 */
using System.Windows.Forms;

namespace Excel2JIRA
{
    public delegate void CloseComboHandler();

    public interface IComboBoxExtension
    {
        string DisplayText { get; }
        CloseComboHandler CloseComboBoxDelegate { get; set; }
    }
}
