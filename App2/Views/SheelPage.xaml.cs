/*
 * Shell code-behind with two click handlers that hand off to the device, one opening the dialer
 * with a fixed number, the other opening a fixed web address.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SheelPage : Shell
    {
        public SheelPage()
        {
            InitializeComponent();
        }

        void Phone_Clicked(System.Object sender, System.EventArgs e)
        {
            Xamarin.Essentials.PhoneDialer.Open("13000000000");
        }

        /// <summary>
        /// Awaits the browser launch so the handler finishes only after the open call completes.
        /// </summary>
        async void About_Clicked(System.Object sender, System.EventArgs e)
        {
            await Xamarin.Essentials.Browser.OpenAsync("https://www.shop.example");
        }
    }
}
