/*
 * Code-behind for a modal page whose dismiss button pops it off the modal stack and whose loading
 * label follows the web view's navigation events.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace App2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ModalPage : ContentPage
    {
        public ModalPage()
        {
            InitializeComponent();
         
        }
        async private void DismisButton_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }
        protected override bool OnBackButtonPressed()
        {
            // Returning true marks the back press as handled, so only the dismiss button closes
            // the modal.
            return true;
        }

        private void Webview_Navigated(object sender, WebNavigatedEventArgs e)
        {
            LabelLoading.IsVisible = false;
        }

        private void Webview_Navigating(object sender, WebNavigatingEventArgs e)
        {
            LabelLoading.IsVisible = true;
        }
    }
}
