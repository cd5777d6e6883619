/*
 * A Xamarin.Forms page whose layout comes from compiled XAML, loaded in its constructor.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Page7 : ContentPage
    {
        public Page7()
        {
            // Builds the XAML-declared controls, so it must run before any of them are used.
            InitializeComponent();
        }

        private void Button_summit_Clicked(object sender, EventArgs e)
        {
        }
    }
}
