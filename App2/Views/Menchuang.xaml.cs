#pragma warning disable
using global::System;
using global::System.ComponentModel;
using global::System.Runtime.CompilerServices;
using global::System.Diagnostics;

using global::Xamarin.Forms;
using global::Xamarin.Forms.Xaml;


namespace App2 {
    
    [global::Xamarin.Forms.Xaml.XamlCompilation(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class Menchuang : global::Xamarin.Forms.ContentPage {
        
        private global::System.Data.DataSet ds;
        
        private global::System.Data.DataTable dt;
        
        private readonly global::System.Collections.ObjectModel.ObservableCollection<Products> listData = new global::System.Collections.ObjectModel.ObservableCollection<Products>();
        
        private readonly int acceptType1;
        
        public Menchuang() {
        }
        
        public Menchuang(int acceptType) {
            this.InitializeComponent();
            this.listData.Clear();
            acceptType1 = acceptType;
            if ((acceptType == 1)) {
                this.Titlename.Text = "门窗防火门";
            }
            if ((acceptType == 2)) {
                this.Titlename.Text = "门业木门";
            }
            if ((acceptType == 3)) {
                this.Titlename.Text = "指纹智能锁";
            }
            if ((acceptType == 4)) {
                this.Titlename.Text = "家具家居";
            }
            this.SearchProducts("%", acceptType);
        }
        
        private void SearchProducts(string bartext, int acceptType) {
            this.listData.Clear();
            App2.Jiekou.InterfaceNew gsn=((App2.Jiekou.InterfaceNew)(global::Xamarin.Forms.DependencyService.Get<App2.Jiekou.InterfaceNew>()));
            gsn.GetProductAPP(1, bartext, acceptType, out this.ds);
            this.dt = this.ds.Tables[0];
            if ((this.dt.Rows.Count > 0)) {
                for (int i = 0; (i
                            <= (this.dt.Rows.Count - 1)); i = (i + 1)) {
                    this.listData.Add(new Products {
                                Id = global::System.Convert.ToInt32(this.dt.Rows[i]["id"]),
                                Litpic = ("https://www.catalog.example" + this.dt.Rows[i]["litpic"].ToString()),
                                Name = this.dt.Rows[i]["name"].ToString(),
                                Intro = ("主营产品：" + this.dt.Rows[i]["intro"].ToString()),
                                FactoryName = (this.dt.Rows[i]["factoryName"].ToString() + (" | " + this.dt.Rows[i]["phone"].ToString())),
                                FactoryAddress = this.dt.Rows[i]["factoryAddress"].ToString(),
                                Phone = this.dt.Rows[i]["phone"].ToString(),
                                IsTop = global::System.Convert.ToBoolean(this.dt.Rows[i]["isTop"].ToString()),
                                PicContent = this.dt.Rows[i]["content"].ToString(),
                            });
                }
                this.MyListView.ItemsSource = this.listData;
            }
            else {
                this.MyListView.ItemsSource = null;
            }
        }
        
        private void Image1_Clicked(object sender, global::System.EventArgs e) {
            string a = this.Entry1.Text;
            if ((a == null)) {
                this.SearchProducts("", acceptType1);
            }
            else {
                this.SearchProducts(a, acceptType1);
            }
        }
        
        private void MyListView_ItemSelected(object sender, global::Xamarin.Forms.SelectedItemChangedEventArgs e) {
        }
        
        private async void MyListView_ItemTapped(object sender, global::Xamarin.Forms.ItemTappedEventArgs e) {
            Products product = ((Products)(e.Item));
            string id = product.Id.ToString();
            int AnyType = 1;
            await this.Navigation.PushModalAsync(new WebViewPage(AnyType, id));
        }
        
        private async void Arrow_Clicked(object sender, global::System.EventArgs e) {
            await this.Navigation.PopModalAsync();
        }
    }
}
