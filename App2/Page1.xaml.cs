/*
 * Code-behind for a pushed page whose button pops it off the navigation stack, returning to the
 * previous page.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Page1 : ContentPage
    {
        public Page1()
        {
            InitializeComponent();
        }
        async private void Fanhui_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }
    }
}
