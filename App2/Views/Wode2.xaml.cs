/*
 * Shows a profile page with a header and a fixed four-row menu; the header shows either a login
 * button or the user name stored in secure storage under "denglu_token". The constructor and the
 * Appearing handler both refresh that header, so it can pick up a login completed on a modal page.
 * Logout clears all secure storage and brings the button back. Tapping a row opens a modal page
 * chosen by the row's Id.
 */
namespace App2
{
    using App2.Jiekou;
    using App2.Login;
    using System;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;
    using Xamarin.Essentials;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Wode2 : ContentPage
    {
        readonly ObservableCollection<Wodepic> listAdvert = new ObservableCollection<Wodepic>();

        public Wode2()
        {
            InitializeComponent();

            Task<string> User = SecureStorage.GetAsync("denglu_token");
            // Result blocks until the stored value is read; a null value means no login token is
            // stored, so the header keeps the login button.
            if (User.Result != null)
            {
                Uname.Text = User.Result;
                Uname.IsVisible = true;
                Buttondl.IsVisible = false;
            }
            // The Id values, not the row order, pick the destination in MyListView_ItemTapped, so
            // keep them in step when rows change.
            var MList = new[]
                {
                     new Wodepic {Litpic1 = "shou4",Title="我的收藏",Litpic2="right",Id=4},
                     new Wodepic {Litpic1 = "anquan",Title="隐私政策",Litpic2="right",Id=1},
                     new Wodepic {Litpic1 = "xuqiu",Title="反馈问题",Litpic2="right",Id=2},
                     new Wodepic {Litpic1 = "guanyu",Title="关于我们",Litpic2="right",Id=3}
            };

            MyListView.ItemsSource = MList;
        }

        private async void Buttondl_Clicked(object sender, EventArgs e)
        {
            Task<string> User = SecureStorage.GetAsync("denglu_token");
            if (User.Result == null)
            {
                // With no token, login opens modally, and ContentPage_Appearing re-reads the token
                // when this page shows again.
                await Navigation.PushModalAsync(new Mylogin());
            }
            else
            {
                Uname.Text = User.Result;
                Uname.IsVisible = true;
                Buttondl.IsVisible = false;
            }
        }

        void Exit_Clicked(object sender, EventArgs e)
        {
            // The account id is read before RemoveAll because ExitUser needs it and RemoveAll
            // deletes it along with the login token.
            string Uid = SecureStorage.GetAsync("zhanghao_token").Result;
            DependencyService.Get<InterfaceNew>().ExitUser(Uid, "APP", "退出");
            SecureStorage.RemoveAll();
            Buttondl.IsVisible = true;
            Buttondl.IsEnabled = true;
            Uname.IsVisible = false;
        }

        void ContentPage_Appearing(object sender, System.EventArgs e)
        {
            Task<string> User = SecureStorage.GetAsync("denglu_token");

            if (User.Result != null)
            {
                Uname.Text = User.Result;
                Uname.IsVisible = true;
                Buttondl.IsVisible = false;
            }
        }

        async void MyListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            Wodepic item = e.Item as Wodepic;
            int ID = item.Id;
            
            if (ID == 1)
            {                
                await Navigation.PushModalAsync(new WebViewPage(2, "68"));

            }
            if (ID == 2)
            {
                await Navigation.PushModalAsync(new Fankui());
            }
            if (ID == 3)
            {
                await Navigation.PushModalAsync(new About());
            }
            if (ID == 4)
            {
                // The Id 4 page opens only when a login token is stored; otherwise the user is
                // sent to log in first.
                if (SecureStorage.GetAsync("denglu_token").Result != null)
                {
                    await Navigation.PushModalAsync(new Shoucang());
                }
                else
                {
                    await Navigation.PushModalAsync(new Mylogin());
                }
            }
        }
    }
}
