/*
 * Shows a product list for one category and lets the user search it. The constructor sets the page
 * title from the category code and loads the list with "%" as the search text. The search button
 * reloads the list with the entry's text. Every load asks the DependencyService implementation of
 * InterfaceNew for a DataSet and turns its rows into Products items. Tapping an item opens a
 * WebViewPage modally, and the arrow button closes the top modal page.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using App2.Jiekou;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Menchuang : ContentPage
    {
        /// <summary>
        /// Each search refills this through the out parameter, and dt then holds its first table.
        /// </summary>
        private DataSet ds;

        private DataTable dt;

        private readonly ObservableCollection<Products> listData = new ObservableCollection<Products>();

        /// <summary>
        /// Keeps the constructor's category code so that later searches use the same category.
        /// </summary>
        private readonly int acceptType1;

        public Menchuang()
        {
        }

        public Menchuang(int acceptType)
        {
            InitializeComponent();
            listData.Clear();
            acceptType1 = acceptType;
            // Codes other than 1 to 4 leave Titlename with its XAML text.
            if (acceptType == 1)
            {
                Titlename.Text = "门窗防火门";
            }
            if (acceptType == 2)
            {
                Titlename.Text = "门业木门";
            }
            if (acceptType == 3)
            {
                Titlename.Text = "指纹智能锁";
            }
            if (acceptType == 4)
            {
                Titlename.Text = "家具家居";
            }
            SearchProducts("%", acceptType);
        }

        private void SearchProducts(string bartext, int acceptType)
        {
            listData.Clear();
            DependencyService.Get<InterfaceNew>().GetProductAPP(1, bartext, acceptType, out ds);
            dt = ds.Tables[0];
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // FactoryName joins the factory name and phone with " | ". IsTop goes through
                    // Convert.ToBoolean on the column's text, so that text must read as a boolean,
                    // such as "True" or "false".
                    listData.Add(new Products
                    {
                        Id = Convert.ToInt32(dt.Rows[i]["id"]),
                        Litpic = "https://www.catalog.example" + dt.Rows[i]["litpic"].ToString(),
                        Name = dt.Rows[i]["name"].ToString(),
                        Intro = "主营产品：" + dt.Rows[i]["intro"].ToString(),
                        FactoryName = dt.Rows[i]["factoryName"].ToString() + " | " + dt.Rows[i]["phone"].ToString(),
                        FactoryAddress = dt.Rows[i]["factoryAddress"].ToString(),
                        Phone = dt.Rows[i]["phone"].ToString(),
                        IsTop = Convert.ToBoolean(dt.Rows[i]["isTop"].ToString()),
                        PicContent = dt.Rows[i]["content"].ToString(),
                    });
                }
                MyListView.ItemsSource = listData;
            }
            else
            {
                // With no rows, the list is cleared rather than left showing the previous results.
                MyListView.ItemsSource = null;
            }
        }

        private void Image1_Clicked(object sender, EventArgs e)
        {
            string a = Entry1.Text;
            if (a == null)
            {
                // An untouched entry has null text, so the search text sent is an empty string.
                SearchProducts("", acceptType1);
            }
            else
            {
                SearchProducts(a, acceptType1);
            }
        }

        private void MyListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
        }

        private async void MyListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Only the tapped product's id, as a string, goes to the web view page, along with the
            // constant 1.
            string id = ((Products)e.Item).Id.ToString();
            await Navigation.PushModalAsync(new WebViewPage(1, id));
        }

        private async void Arrow_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }
    }
}
