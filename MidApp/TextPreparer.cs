/*
 * Empty Windows Forms user control whose constructor only runs designer initialization.
 */
using System.Windows.Forms;

namespace MidApp
{
    public partial class TextPreparer : UserControl
    {
        public TextPreparer()
        {
            InitializeComponent();
        }
    }
}
