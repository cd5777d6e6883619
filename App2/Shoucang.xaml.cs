/*
 * Shows the current account's saved product list in a list view, but only when a login token is
 * stored. Product rows come from a platform service obtained through DependencyService. The
 * service fills a DataSet, and each row of its first table becomes a Products item. Tapping an
 * item opens a web view page for that item, and the arrow button closes this modal page.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Data;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.ObjectModel;

using System.Data.Common;
using Xamarin.Essentials;
using App2.Jiekou;

namespace App2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Shoucang : ContentPage
    {

        private System.Data.DataSet ds;
        private System.Data.DataTable dt;
        readonly ObservableCollection<Products> listData = new ObservableCollection<Products>();

        public Shoucang()
        {
            InitializeComponent();
            this.listData.Clear();
            // The constructor waits synchronously on SecureStorage through Result. Without the
            // login token nothing is loaded and no items source is set.
            if (SecureStorage.GetAsync("denglu_token").Result != null)
            {
                String shoujihao = SecureStorage.GetAsync("zhanghao_token").Result;
                // The service returns its results only through the out DataSet, and only Tables[0]
                // is read after this call.
                DependencyService.Get<InterfaceNew>().APP_GET_PRODUCT_SHOUCANG(shoujihao, out ds);
                dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {

                        // Intro gets a fixed prefix, and FactoryName joins the name and phone, so
                        // "A" and "123" give "A | 123". The isTop text must parse as a boolean,
                        // such as "True".
                        this.listData.Add(new Products()
                        {
                            Id = Convert.ToInt32(dt.Rows[i]["id"]),
                            Litpic = "https://www.zalnolix.example" + dt.Rows[i]["litpic"].ToString(),
                            Name = dt.Rows[i]["name"].ToString(),
                            Intro = "主营产品："+dt.Rows[i]["intro"].ToString(),
                            FactoryName = dt.Rows[i]["factoryName"].ToString()+" | "+ dt.Rows[i]["phone"].ToString(),
                            FactoryAddress = dt.Rows[i]["factoryAddress"].ToString(),
                            Phone = dt.Rows[i]["phone"].ToString(),
                            IsTop =Convert.ToBoolean(dt.Rows[i]["isTop"].ToString()),
                            PicContent = dt.Rows[i]["content"].ToString(),
                        });
                    }

                    this.MyListView.ItemsSource = this.listData;

                }
                else
                {
                    // When there are zero rows, the items source is set to null.
                    this.MyListView.ItemsSource = null;
                }
            }

        }
        async void MyListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // The tapped product's id is sent to WebViewPage as a string together with the
            // constant 1.
            string sid = (e.Item as Products).Id.ToString();//获取项信息
            await this.Navigation.PushModalAsync(new WebViewPage(1, sid));
        }

        async void Arrow_Clicked(object sender, EventArgs e)
        {
            // Closes the page that a PushModalAsync call opened.
            await this.Navigation.PopModalAsync();
        }
    }
}
