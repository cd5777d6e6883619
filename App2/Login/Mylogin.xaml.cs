/*
 * Runs a login page with two ways in: a texted four-digit code or a phone number and password.
 * Typing exactly 11 characters into the phone box enables the send button and stores the number.
 * Sending makes a new code in ls_random, resets the miss count and starts a 300-second countdown,
 * after which the code is cleared. Four one-character boxes pass focus along, and the last one
 * checks their joined text against the code. Both ways, once the privacy checkbox is ticked, write
 * two SecureStorage keys and close the modal page.
 */
using System;
using System.Text;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using App2.Model;
using Xamarin.Essentials;

namespace App2.Login
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Mylogin : ContentPage
    {
        /// <summary>
        /// Only set when the phone text is exactly 11 characters, and not cleared when it later
        /// changes to another length.
        /// </summary>
        string telephonenumber;

        /// <summary>
        /// Null after the countdown ends or after five misses; the joined box text can never equal
        /// null, so every check then fails.
        /// </summary>
        string ls_random;

        int ls_errors;

        public Mylogin()
        {
            InitializeComponent();
        }

        private async void Close_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }

        private async void Yinsi_Clicked(object sender, EventArgs e)
        {
            await Navigation.PushModalAsync(new WebViewPage(2, "68"));
        }

        private async void SendSMS_Clicked(object sender, EventArgs e)
        {
            if (Checkbox.IsChecked == false)
            {
                await DisplayAlert("提示", "请同意隐私政策", "返回");//告知内容，关闭按钮
                return;
            }
            Stack1.IsVisible = false;
            Stack2.IsVisible = true;
            Message.Text = "已发送至" + telephonenumber;

            // Four random bytes read as an unsigned int, mod 8999, give 0 to 8998; adding 1000
            // gives a four-digit code from 1000 to 9998, e.g. 9000 becomes 1, so the code is
            // "1001".
            byte[] bytes = new byte[4];
            using (var rng = System.Security.Cryptography.RandomNumberGenerator.Create())
            {
                rng.GetBytes(bytes);
            }

            ls_random = Convert.ToString(1000 + (int)(BitConverter.ToUInt32(bytes, 0) % 8999));
            ls_errors = 0;

            // The phone number and the new code are passed on before the countdown starts.
            AliSendSms.Main(new String[] { telephonenumber, ls_random });

            int cd = 300;

            string txt = Agin.Text;

            Agin.IsEnabled = false;

            // Counts 299 down to 0, one second each, while the resend button stays disabled so it
            // cannot start a second countdown.
            for (int k = cd - 1; k >= 0; --k)
            {
                Agin.Text = "重新获取（" + Convert.ToString(k) + "s）";
                await Task.Delay(TimeSpan.FromSeconds(1));//表示等待一秒 
            }
            ls_random = null;
            Agin.IsEnabled = true;
            Agin.Text = txt;
        }

        private void Telephone_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only the length is checked, so any 11 characters count as a phone number.
            if (e.NewTextValue.Length == 11)
            {
                SendSMS.IsEnabled = true;
                SendSMS.BackgroundColor = Color.Red;
                telephonenumber = e.NewTextValue;
            }
            else
            {
                SendSMS.IsEnabled = false;
                SendSMS.BackgroundColor = Color.LightGray;

            }

        }

        private void Passlogin_Clicked(object sender, EventArgs e)
        {
            Zhuce.IsVisible = false;
            Zhuce2.IsVisible = false;
            SendSMS.IsVisible = false;
            Passlogin.IsVisible = false;

            Mima.IsVisible = true;
            Denglu.IsVisible = true;
            Password.IsVisible = true;
        }

        private async void Denglu_Clicked(object sender, EventArgs e)
        {
            if (Checkbox.IsChecked == false)
            {
                await DisplayAlert("提示", "请同意隐私政策", "返回");//告知内容，关闭按钮
                return;
            }
            string user = Telephone.Text;
            string password = Password.Text;

            // Only null is caught here; an empty string goes on to the lookup.
            if (user == null)
            {
                Telephone.Focus();
                await DisplayAlert("提示", "请输入手机号", "返回");//告知内容，关闭按钮
                return;
            }
            if (password == null)
            {
                Password.Focus();
                await DisplayAlert("提示", "请输入密码", "返回");//告知内容，关闭按钮
                return;
            }
            System.Data.DataSet ds;

            // A match shows as at least one row in the first table; with zero rows nothing happens
            // and no message is shown.
            DependencyService.Get<App2.Jiekou.InterfaceNew>().GetUser(user, password, out ds);

            var dt = ds.Tables[0];
            if (dt.Rows.Count > 0)
            {
                var realname = dt.Rows[0]["RealName"].ToString();
                try
                {
                    // Password login stores RealName as the login token, while the code path
                    // stores the phone number.
                    await SecureStorage.SetAsync("denglu_token", realname);//存储已登陆用户信息
                    await SecureStorage.SetAsync("zhanghao_token", user);//存储已登陆用户账号                    
                    if (SecureStorage.GetAsync("denglu_token").Result != null)
                    {
                        await Navigation.PopModalAsync(true);//登陆成功返回                        
                    }
                }
                catch (Exception ex)
                {
                    throw ex;
                }

            }
        }

        /// <summary>
        /// Any text change moves focus to the next box, including the clearing done by
        /// Agin_Clicked.
        /// </summary>
        private void A0_TextChanged(object sender, TextChangedEventArgs e)
        {
            A1.Focus();
        }

        private void A1_TextChanged(object sender, TextChangedEventArgs e)
        {
            A2.Focus();

        }

        private void A2_TextChanged(object sender, TextChangedEventArgs e)
        {
            A3.Focus();
        }

        private async void A3_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Skipping empty text keeps the clearing in Agin_Clicked from counting as a miss.
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                return;//清空时不校验
            }
            if ((A0.Text + A1.Text + A2.Text + A3.Text) != ls_random)
            {
                // On the fifth miss the code is dropped, so the user must request a new one.
                if (++ls_errors >= 5)
                {
                    ls_random = null;//输错5次验证码作废，需重新获取
                }
                await DisplayAlert("提示", "验证不正确，请重新输入", "返回");
            }
            else
            {
                await SecureStorage.SetAsync("denglu_token", telephonenumber);//存储已登陆用户信息
                await SecureStorage.SetAsync("zhanghao_token", telephonenumber);//存储已登陆用户账号                    
                if (SecureStorage.GetAsync("denglu_token").Result != null)
                {
                    // The user is added only after both keys are stored and the token reads back
                    // as non-null.
                    DependencyService.Get<App2.Jiekou.InterfaceNew>().AddUser(telephonenumber, "APP", "", "");
                    await Navigation.PopModalAsync(true);//登陆成功返回
                }
            }
        }

        private void Agin_Clicked(object sender, EventArgs e)
        {
            A0.IsReadOnly = false;
            A1.IsReadOnly = false;
            A2.IsReadOnly = false;
            A3.IsReadOnly = false;
            A0.Text = "";
            A1.Text = "";
            A2.Text = "";
            A3.Text = "";
            // Reusing the send handler checks the checkbox again, makes a fresh code, resets the
            // miss count and restarts the countdown.
            SendSMS_Clicked(sender, e);
        }
    }
}
