/*
 * Builds a page entirely in code as a vertical stack: a centered label, a web view loading a fixed
 * web address, and a red button that leaves the page by popping the modal stack.
 */
using Xamarin.Forms;
using System;
using System.Runtime.CompilerServices;

namespace App2
{
    public class WebViewDemoPage : ContentPage
    {
        [Obsolete]
        public WebViewDemoPage()
        {
            var regularLabel = new Label
            {
                Text = "",
                FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),

            };

            regularLabel.HorizontalOptions = LayoutOptions.Center;

            // FillAndExpand lets the web view take the vertical space left between the label and
            // the button.
            var wv = new WebView
            {
                Source = new UrlWebViewSource
                {
                    Url = "https://www.shop.example/HR/Door/ProductDetails.aspx?id=479"
                },
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            var btn = new Button()
            {
                Text = "返回",
                FontSize = 15,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Red,
                TextColor = Color.White,

            };
            // The handler pops the modal stack, so the page is meant to be shown with a modal
            // push.
            btn.Clicked += Button_Clicked;
            // Children are added in display order, top to bottom: label, web view, button.
            var layout = new StackLayout();
            layout.Children.Add(regularLabel);
            layout.Children.Add(wv);
            layout.Children.Add(btn);
            Content = layout;
        }


        async void Button_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }
    }
}
