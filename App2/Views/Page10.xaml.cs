/*
 * Fills a carousel with banner image URLs and a list with product rows. Both come from the first
 * table of DataSets fetched through the InterfaceNew dependency service. The constructor loads the
 * banners and an initial product list, and the search button replaces the list through
 * SearchProducts. Constructor, search and refresh all fill the same listData collection bound to
 * MyListView. Tapping a product opens a WebViewPage modal, the four buttons open Menchuang modals,
 * and list property events push and pop a loading modal.
 */
using App2.Jiekou;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Page10 : ContentPage
    {
        /// <summary>
        /// Banner items for the carousel; readonly keeps the same instance, so the ItemsSource
        /// binding set below stays valid.
        /// </summary>
        readonly System.Collections.ObjectModel.ObservableCollection<Advert> listAdvert = new System.Collections.ObjectModel.ObservableCollection<Advert>();
        /// <summary>
        /// Shared product collection; callers clear it and re-add rows instead of replacing it, so
        /// the bound list updates through collection notifications.
        /// </summary>
        readonly System.Collections.ObjectModel.ObservableCollection<Products> listData = new System.Collections.ObjectModel.ObservableCollection<Products>();
        public Page10()
        {
            InitializeComponent();
            System.Data.DataTable dt;
            // Only the first table is read; each row's picUrl is appended to a fixed site prefix
            // to form an absolute image URL.
            dt = DependencyService.Get<InterfaceNew>().GetAvert(2,1).Tables[0];
            
            
            for (var i = 0; i < dt.Rows.Count; i++)
            {
                listAdvert.Add(new Advert()
                {
                    PicUrl = "https://www.shop.example" + dt.Rows[i]["picUrl"].ToString(),
                   
                });
            }

           

            MyCarouseview.ItemsSource = listAdvert;

            listData.Clear();

            System.Data.DataSet ds;
            // The DataSet comes back through the out parameter; this initial load passes 2 and
            // empty text, while search passes 1 and the entered text.
            DependencyService.Get<InterfaceNew>().GetProductAPP(2, "",1, out ds);
            System.Data.DataTable mydt= ds.Tables[0];
            for (var i = 0; i < mydt.Rows.Count; i++)
            {
                // IsTop parses the column text with Convert.ToBoolean, so it must read "True" or
                // "False" in any case or a FormatException stops the load. FactoryName joins name
                // and phone, so "A" and "123" give "A | 123".
                listData.Add(new Products()
                {
                   
                    Id = Convert.ToInt32(mydt.Rows[i]["id"]),
                    
                    Litpic = "https://www.shop.example" + mydt.Rows[i]["litpic"].ToString(),
                    Name = mydt.Rows[i]["name"].ToString(),
                    Intro = "主营产品：" + mydt.Rows[i]["intro"].ToString(),
                    FactoryName = mydt.Rows[i]["factoryName"].ToString() + " | " + mydt.Rows[i]["phone"].ToString(),
                    FactoryAddress = mydt.Rows[i]["factoryAddress"].ToString(),
                    Phone = mydt.Rows[i]["phone"].ToString(),
                    IsTop = Convert.ToBoolean(mydt.Rows[i]["isTop"].ToString()),
                    PicContent = mydt.Rows[i]["content"].ToString()
                });

               
            }
            MyListView.ItemsSource = listData;
        }
        void MyListView_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
        }

        async void MyListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var id = (e.Item as Products).Id.ToString();

            // The tapped product's Id goes to the web view as a string, with 1 as the first
            // argument.
            await Navigation.PushModalAsync(new WebViewPage(1,id));
        }

        void MyListView_Refreshing(object sender, EventArgs e)
        {
            var listView = (ListView)sender;
            // ToList snapshots the reversed order before Clear; a deferred Reverse over listData
            // would read the already emptied collection. For example, [A, B, C] becomes [C, B, A].
            List<Products> reversed = listData.Reverse().ToList();
            listData.Clear();
            foreach (var item in reversed)
            {
                listData.Add(item);
            }
            // Clearing IsRefreshing ends the pull-to-refresh indicator, which would otherwise keep
            // spinning.
            listView.IsRefreshing = false;
        }

        void More_Clicked(object sender, EventArgs e)
        {
        }

        void MyCarouseview_Scrolled(object sender, ItemsViewScrolledEventArgs e)
        {

        }
        async void IB1_Clicked(System.Object sender, System.EventArgs e)
        {
            // Each of the four buttons opens Menchuang with its own number, 1 to 4.
            await Navigation.PushModalAsync(new Menchuang(1));
        }

        async void IB2_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new Menchuang(2));
        }

        async void IB3_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new Menchuang(3));
        }

        async void IB4_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new Menchuang(4));
        }

        void Image1_Clicked(object sender, EventArgs e)
        {
            var searchText = Entry1.Text;
            // Null Entry text becomes an empty string, so the search call always receives a
            // non-null term.
            if (searchText == null)
            {
                SearchProducts("");
            } else
            {
                SearchProducts(searchText);
            }
        }

        private void SearchProducts(string searchText)
        {

            // Clearing first keeps earlier results from mixing with the new ones.
            listData.Clear();



            System.Data.DataSet ds;
            DependencyService.Get<InterfaceNew>().GetProductAPP(1, searchText, 1,out ds);
           
            System.Data.DataTable mydt = ds.Tables[0];
            // With no rows, the list is detached by setting ItemsSource to null; the next search
            // that finds rows binds listData again.
            if (mydt.Rows.Count > 0)
            {

                for (var i = 0; i < mydt.Rows.Count; i++)
                {
                    listData.Add(new Products()
                    {
                        Id = Convert.ToInt32(mydt.Rows[i]["id"]),
                        Litpic = "https://www.shop.example" + mydt.Rows[i]["litpic"].ToString(),
                        Name = mydt.Rows[i]["name"].ToString(),
                        Intro = "主营产品：" + mydt.Rows[i]["intro"].ToString(),
                        FactoryName = mydt.Rows[i]["factoryName"].ToString() + " | " + mydt.Rows[i]["phone"].ToString(),
                        FactoryAddress = mydt.Rows[i]["factoryAddress"].ToString(),
                        Phone = mydt.Rows[i]["phone"].ToString(),
                        IsTop = Convert.ToBoolean(mydt.Rows[i]["isTop"].ToString()),
                        PicContent = mydt.Rows[i]["content"].ToString()
                    });
                }

                MyListView.ItemsSource = listData;
            } else
            {
                MyListView.ItemsSource = null;
            }
            
        }

        async void MyListView_PropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            // PropertyChanging pushes a loading modal and PropertyChanged pops whatever modal is
            // on top, so they pair up only when the events alternate.
            await Navigation.PushModalAsync(new IndicatorLoadPage("正在加载页面...", true));
        }

        async void MyListView_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            await Navigation.PopModalAsync();
        }
    }
}
