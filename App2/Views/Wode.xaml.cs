/*
 * A modal login page. Once the agreement checkbox is ticked and both fields are filled, it asks a
 * platform service, resolved through DependencyService, for matching user rows. On a match it
 * saves a token and the account in SecureStorage, then pops the modal. The other buttons open a
 * web page, open the registration page, or close the modal.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.ObjectModel;
using App2.Model;
using Xamarin.Essentials;
using App2.Jiekou;
using System.Data;

namespace App2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Wode : ContentPage
    {
        readonly ObservableCollection<GuanYu> listData = new ObservableCollection<GuanYu>();
        readonly ObservableCollection<User> userData = new ObservableCollection<User>();
        public Wode()
        {
            InitializeComponent();
        }
        async void ButtonYinsi_Clicked(Object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new WebViewPage(2, "68"));
        }
        async void ButtonDenglu_Clicked(Object sender, EventArgs e)
        {
            // Login is refused until the checkbox is ticked, and the tip label says why.
            if (Checkbox.IsChecked)
            {
                String user = Username.Text;
                String password = Password.Text;
                // Only null is caught here, so an empty string left after clearing the field
                // passes on to GetUser.
                if (user == null)
                {
                    Username.Focus();//获取焦点
                    Tip.Text = "请输入账号";
                    return;
                }
                if (password == null)
                {
                    Password.Focus();//获取焦点
                    Tip.Text = "请输入密码";
                    return;
                }
                DataSet userset;
                // The service fills userset through an out parameter, and Tables[0] is read
                // without checks, so it must return at least one table.
                DependencyService.Get<InterfaceNew>().GetUser(user, password, out userset);
                DataTable userst = userset.Tables[0];
                // Any returned row counts as a successful login. With zero rows the user is asked
                // to register.
                if (userst.Rows.Count > 0)
                {
                    //获得返回的令牌
                    String Token = userst.Rows[0]["RealName"].ToString();
                    try
                    {
                        // The first row's RealName becomes the token, and the typed account is
                        // stored beside it.
                        await SecureStorage.SetAsync("denglu_token", Token);
                        await SecureStorage.SetAsync("zhanghao_token", user);
                        // The page is popped only when the token reads back as non-null; otherwise
                        // the modal stays open.
                        if (SecureStorage.GetAsync("denglu_token").Result != null)
                        {
                            await Navigation.PopModalAsync(true);
                        }
                        return;
                    }
                    catch (Exception exep)
                    {
                        throw exep;
                    }

                }
                else
                {
                    Tip.Text = "请注册账号";
                    return;
                }
            }
            else
            {
                Tip.Text = "请同意隐私政策";
            }
        }
        async void Close_Clicked(Object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }
        async void Zhuce_Clicked(Object sender, EventArgs e)
        {
            // The registration page is pushed above this modal, so closing it returns here.
            await Navigation.PushModalAsync(new Zhuce());
        }
    }
}
