/*
 * Code-behind for a page whose constructor only loads its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PageC : ContentPage
    {
        public PageC()
        {
            InitializeComponent();
        }
    }
}
