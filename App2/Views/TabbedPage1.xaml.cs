/*
 * Tabbed page code-behind whose constructor builds its content from compiled XAML through
 * InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabbedPage1 : TabbedPage
    {
        public TabbedPage1()
        {
            InitializeComponent();           
        }

        private void TabbedPage_Focused(object sender, FocusEventArgs e)
        {
            
        }
    }
}
