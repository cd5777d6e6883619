/*
 * Shows a web page in a WebView picked by a type code, with a loading label that the navigation
 * events switch on and off and a back button. Type 1 loads a product page keyed by the id, keeps
 * the id in li_id and sets the Shoucang image from a service query. Type 2 loads another page and
 * hides the three extra controls. Shoucang_Clicked sends li_id, so it relies on the page having
 * been built with type 1.
 */
using App2.Jiekou;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WebViewPage : ContentPage
    {
        /// <summary>
        /// Set only on the type 1 path and stays 0 otherwise.
        /// </summary>
        int li_id;
        /// <summary>
        /// Skips InitializeComponent, so the named controls stay null when this constructor is
        /// used.
        /// </summary>
        public WebViewPage()
        {
         
        }

        public WebViewPage(int type,string id)
        {
            InitializeComponent();
            // Convert.ToInt32 throws FormatException on a non-numeric id and returns 0 for null.
            InitWebView(type,Convert.ToInt32(id));
        }

        public void InitWebView(int type,int ID)
        {
           // A type other than 1 or 2 sets no source and no title.
           if(type==1)
            {
                li_id = ID;
                // Result blocks the calling UI thread until the stored value is read.
                var s = SecureStorage.GetAsync("zhanghao_token").Result;
                int a= DependencyService.Get<InterfaceNew>().APP_GET_PRODUCT_SHOUCANG_DETAIL(s, li_id);
                // A result of 1 selects "shou3", anything else "shou4".
                if (a==1)
                {
                    Shoucang.Source = "shou3";
                }
                else
                {
                    Shoucang.Source = "shou4";
                }
                webView.Source = "https://www.doorportal.example/HR/Door/ProductDetails2.aspx?id=" + ID + "";
                Titletxt.Text = "产品详情";
            }
            if (type == 2)
            {
                webView.Source = "https://www.doorportal.example/HR/Door/newDetails2.aspx?id=" + ID + "";
                Titletxt.Text = "隐私政策";
                Jiameng.IsVisible = false;
                Labshou.IsVisible = false;
                Shoucang.IsVisible = false;
            }

        }

        private void WebView_Navigated(object sender, WebNavigatedEventArgs e)
        {

            LabelLoading.IsVisible = false;
        }

        private void WebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            LabelLoading.IsVisible = true;
        }

        private async void Arrow_Clicked(object sender, EventArgs e)
        {
            // Steps back through web history first and closes the modal page only when no history
            // is left.
            if (webView.CanGoBack)
            {
                webView.GoBack();
            }
            else
            {
                await Navigation.PopModalAsync();
            }
        }

        private async void Jiameng_Clicked(object sender, EventArgs e)
        {
            // Only the presence of the token is checked, not its value.
            var Header = SecureStorage.GetAsync("denglu_token").Result;
            if (Header != null)
            {
                await DisplayAlert("提示", "申请成功，商家会稍后与您联系", "返回");
            }
            else
            {
                await Navigation.PushModalAsync(new Login.Mylogin());
            }
        }

        private async void Shoucang_Clicked(object sender, EventArgs e)
        {
            var Header = SecureStorage.GetAsync("denglu_token");
            if (Header.Result !=null)
            {
                var s = SecureStorage.GetAsync("zhanghao_token").Result;
                // The same query as on load, but the mapping is reversed, so the icon flips before
                // the add call below.
                int a = DependencyService.Get<InterfaceNew>().APP_GET_PRODUCT_SHOUCANG_DETAIL(s, li_id);
                if (a == 1)
                {
                    Shoucang.Source = "shou4";
                }
                else
                {
                    Shoucang.Source = "shou3";
                }
                // Runs whatever the query returned.
                DependencyService.Get<InterfaceNew>().APP_Add_shoucang(s, Header.Result, li_id);
            }
            else
            {
                await Navigation.PushModalAsync(new Login.Mylogin());
            }

        }
    }
}
