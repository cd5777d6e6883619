/*
 * Registration page: on commit it checks name, account, both password entries and their match,
 * then email, stopping at the first failure by focusing that field and writing a message to Tip.
 * Only when all pass does it clear Tip and register through the AddUser implementation that
 * DependencyService supplies. The arrow closes the page modally.
 */
using System;
using App2.Jiekou;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Zhuce : ContentPage
    {
        public Zhuce()
        {
            InitializeComponent();
        }

        private void ButtonCommit_Clicked(object sender, EventArgs e)
        {
            //必要性验证
            if (string.IsNullOrEmpty(RealName.Text))
            {
                RealName.Focus(); Tip.Text = "请输入称呼"; return;
            }
            if (string.IsNullOrEmpty(Mobile.Text))
            {
                Mobile.Focus(); Tip.Text = "请输入账号"; return;
            }
            //密码验证
            {
                if (string.IsNullOrEmpty(Password.Text))
                {
                    Password.Focus(); Tip.Text = "请输入密码"; return;
                }
                if (string.IsNullOrEmpty(Password2.Text))
                {
                    Password2.Focus(); Tip.Text = "请再次输入密码"; return;
                }
                // Ordinal, case-sensitive comparison; the focus goes to the confirmation box so
                // only it needs retyping.
                if (Password.Text != Password2.Text)
                {
                    Password2.Focus();
                    Tip.Text = "两次密码不一致，请重新输入";
                    return;
                }
            }
            //邮箱验证
            if (string.IsNullOrEmpty(Email.Text))
            {
                Email.Focus();
                Tip.Text = "输入常用邮箱";
                return;
            }
            // Clears any message left by an earlier failed attempt.
            Tip.Text = "";
            // A positive return counts as success; zero or negative shows the failure alert.
            if (DependencyService.Get<InterfaceNew>().AddUser(Mobile.Text, RealName.Text, Password.Text, Email.Text) > 0)
            {
                DisplayAlert("提示", "账号注册成功", "返回");
            }
            else
            {
                DisplayAlert("提示", "账号注册失败", "返回");
            }
        }

        private async void Arrow_Clicked(object sender, EventArgs e)
        {
            // Expects this page to have been pushed modally.
            await Navigation.PopModalAsync();
        }
    }
}
