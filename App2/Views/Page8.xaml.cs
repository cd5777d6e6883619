/*
 * Collects a request from a form: the picker's choice is kept in ls_type, and the commit handler
 * checks five text fields in order, flagging the first empty one in Tip, then hands the fields,
 * type and chosen date to the InterfaceNew dependency service's AddAddress and shows a
 * confirmation.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using App2.Jiekou;



namespace App2
{
    /// <summary>
    /// 发布需求
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Page8 : ContentPage
	{
        /// <summary>
        /// Stays null until Picker1 has a selection, so committing before picking sends a null
        /// type.
        /// </summary>
        private string ls_type;

        public Page8 ()
		{
            InitializeComponent ();
            // Taking .Date drops the time of day, so the picker starts at today's midnight.
            DatePicker1.Date = DateTime.Now.Date;//设置初始值
        }

        void ButtonCommit_Clicked(object sender, EventArgs e)
        {
            // Whitespace-only text passes these checks.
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
            if (string.IsNullOrEmpty(Xuqiu.Text))
            {
                Tip.Text = "请输入详细要求";
                Xuqiu.Focus();
                return;
            }

            if (string.IsNullOrEmpty(Address.Text))
            {
                Tip.Text = "请输入详细地址";
                Address.Focus();
                return;
            }
            if (string.IsNullOrEmpty(Shijian.Text))
            {
                Tip.Text = "请输入时间段";
                Shijian.Focus();
                return;
            }
            Tip.Text = "";

            // DatePicker1.Date.ToString() formats the date by the current culture.
            DependencyService.Get<InterfaceNew>().AddAddress(Chenghu.Text, Mobile.Text, Address.Text, "", "", Xuqiu.Text, "发布需求", "新添加", "", ls_type, DatePicker1.Date.ToString(), Shijian.Text);//添加需求

            DisplayAlert("提示", "发布需求成功,请保持电话畅通!", "返回");
        }

        private void DatePicker1_DateSelected(object sender, DateChangedEventArgs e)
        {

        }

        private void Picker1_SelectedIndexChanged(object sender, EventArgs e)
        {
            Picker s = (Picker)sender;
            int ls_point = s.SelectedIndex;//选择了第几项

            // On -1 (no selection) ls_type keeps its previous value.
            if (ls_point != -1)
            {
                ls_type = s.Items[ls_point];
            }
        }
    }
}
