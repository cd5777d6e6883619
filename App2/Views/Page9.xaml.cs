/*
 * Checks six required entry fields in a fixed order, then sends their text through a service
 * resolved by DependencyService and shows a confirmation alert. Each failed check writes a prompt
 * to Tip, focuses the empty field and returns, so only the first missing field is reported.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using App2.Jiekou;

namespace App2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Page9 : ContentPage
    {
        public Page9()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Null and empty text fail these checks, but whitespace-only text passes.
        /// </summary>
        private void ButtonCommit_Clicked(object sender, EventArgs e)
        {
            // Basic validation
            if (string.IsNullOrEmpty(Chenghu.Text))
            {
                Tip.Text = "请输入您的称呼";
                Chenghu.Focus();
                return;
            }

            if (string.IsNullOrEmpty(Mobile.Text))
            {
                Tip.Text = "请输入手机号";
                Mobile.Focus();
                return;
            }

            if (string.IsNullOrEmpty(Weixin.Text))
            {
                Tip.Text = "请输入微信号";
                Weixin.Focus();
                return;
            }

            if (string.IsNullOrEmpty(Company.Text))
            {
                Tip.Text = "请输入单位名称";
                Company.Focus();
                return;
            }

            if (string.IsNullOrEmpty(Address.Text))
            {
                Tip.Text = "请输入详细地址";
                Address.Focus();
                return;
            }

            if (string.IsNullOrEmpty(Zhuying.Text))
            {
                Tip.Text = "请输入主营类别";
                Zhuying.Focus();
                return;
            }

            // Clear tip and submit
            Tip.Text = "";
            // The argument order differs from the validation order: Address goes third, ahead of
            // Weixin and Company, and the last six arguments are fixed values.
            DependencyService.Get<InterfaceNew>().AddAddress(
                Chenghu.Text,
                Mobile.Text,
                Address.Text,
                Weixin.Text,
                Company.Text,
                Zhuying.Text,
                "加入云推",
                "新添加",
                "",
                "",
                "",
                ""
            );

            // This alert is not awaited and follows AddAddress without checking any result from
            // it.
            DisplayAlert("提示", "申请成功，客服会在24小时内与您联系！", "返回");
        }
    }
}
