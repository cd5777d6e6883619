/*
 * Code-behind for a page whose button handler disables the pressed button and shows a countdown on
 * it before restoring it.
 */
using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace App2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PageA : ContentPage
    {
        public PageA()
        {
            InitializeComponent();
        }
        private async void getCheckWord_Pressed(object sender, EventArgs e)
        {
            //获取验证码60秒间隔
            int remainingSeconds = 60;
            Button val = sender as Button;
            // The original caption is saved so it can be restored once the countdown ends.
            string text = val.Text;
            val.IsEnabled = false;
            // Starting from 60, the label shows 59 down to 0, one second apart, so the button
            // stays disabled for about 60 seconds.
            for (int i = remainingSeconds - 1; i >= 0; i--)
            {
                val.Text = "重新获取（" + i + "s）";
                await Task.Delay(TimeSpan.FromSeconds(1.0));
            }
            val.IsEnabled = true;
            val.Text = text;
        }
    }
}
