/*
 * Collects a feedback issue and a contact detail, checks that both are filled, then passes them to
 * a platform service as a feedback record and confirms with an alert; a second handler closes this
 * modal page.
 */
using System;
using System.Security.Cryptography;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using App2.Jiekou;

namespace App2
{
    /// <summary>
    /// Fankui.xaml 的交互逻辑
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Fankui : ContentPage
    {
        public Fankui()
        {
            InitializeComponent();
        }

        private async void Accept_Clicked(object sender, EventArgs e)
        {
            // The fields are checked in order, so only the first empty one gets focus and a
            // prompt.
            if (string.IsNullOrEmpty(Wenti.Text))
            {
                Wenti.Focus();
                Tip.Text = $"输入你要反馈的问题";
                return;
            }
            if (string.IsNullOrEmpty(Lianxi.Text))
            {
                Lianxi.Focus();
                Tip.Text = $"输入联系方式";
                return;
            }
            // Fields unrelated to feedback are sent as empty strings.
            DependencyService.Get<InterfaceNew>().AddAddress(consignee: "", cellphone: Lianxi.Text, address: "", weixin: "", name: "", jieshao: Wenti.Text, type: "反馈问题",
state: "新添加", contents: "", xuqiutype: "", yy_date: "", yy_shijian: "");
            // Clears any earlier prompt before the success alert.
            this.Tip.Text = "";
            await DisplayAlert("提示", "反馈成功！", "返回");
        }

        private async void Arrow_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }
    }
}
