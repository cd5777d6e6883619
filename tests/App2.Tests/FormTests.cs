/*
 * These xUnit tests drive four forms through the AppTest helpers. Each form is submitted
 * repeatedly while empty, then filled field by field through WalkFields. The test then checks the
 * newest row of the "requests" table and the confirmation text in Printed. WalkFields relies on
 * each form reporting one missing field at a time, in a fixed order, through its "Tip" label and
 * input focus. The last two tests exercise registration followed by a login, and a rejected login
 * that leaves no "denglu_token" stored.
 */
using System;
using System.Data;
using System.Linq;
using Xamarin.Forms;
using Xunit;

namespace App2.Tests
{
    public class FormTests : AppTest
    {
        /// <summary>
        /// Each test assumes its own submission is the last row, and the ItemArray comparisons
        /// depend on the table's column order.
        /// </summary>
        static DataRow LastRequest => Shop("requests").Rows.Cast<DataRow>().Last();

        /// <summary>
        /// 依次留空每个字段：提示出现，焦点在该字段；填好后继续下一个
        /// </summary>
        static void WalkFields(Page page, string button, params (string Field, string Tip, string Value)[] fields)
        {
            // The tap happens while the field is still empty or holds a bad value, so the tuple
            // order must match the order in which the page checks fields; otherwise the tip or
            // focus assertion fails.
            foreach (var (field, tip, value) in fields)
            {
                Tap(page, button);
                Assert.Equal(tip, Find<Label>(page, "Tip").Text);
                Assert.True(Find<InputView>(page, field).IsFocused);
                Type(page, field, value);
            }
            // This final tap submits with every listed field filled.
            Tap(page, button);
        }

        [Fact]
        public void MerchantSignUpValidatesThenSendsTheRequest()
        {
            var page = Tab(1);
            WalkFields(page, "ButtonCommit", ("Chenghu", "请输入您的称呼", "王先生"), ("Mobile", "请输入手机号", "13911112222"),
                ("Weixin", "请输入微信号", "wang_wx"), ("Company", "请输入单位名称", "王氏门窗"), ("Address", "请输入详细地址", "北京市朝阳区1号"),
                ("Zhuying", "请输入主营类别", "门窗"));
            Assert.Equal("", Find<Label>(page, "Tip").Text);
            // "加入云推" and "新添加" are the type and state values, the same columns the feedback test
            // reads by name; columns this form does not set are empty strings.
            Assert.Equal(new object[] { "王先生", "13911112222", "北京市朝阳区1号", "wang_wx", "王氏门窗", "门窗", "加入云推", "新添加", "", "", "", "" }, LastRequest.ItemArray);
            Assert.Contains("提示 / 申请成功，客服会在24小时内与您联系！ / 返回", Printed);
        }

        [Fact]
        public void ServiceRequestStoresTypeDateAndTime()
        {
            var page = Tab(2);
            var date = Find<DatePicker>(page, "DatePicker1");
            Assert.Equal(DateTime.Today, date.Date);
            Find<Picker>(page, "Picker1").SelectedIndex = 1;
            // The date is stored through DateTime.ToString(), so the expected value below is
            // formatted with the same current culture.
            date.Date = new DateTime(2027, 3, 8);
            WalkFields(page, "ButtonCommit", ("Chenghu", "请输入您的称呼", "李女士"), ("Mobile", "请输入手机号", "13933334444"),
                ("Xuqiu", "请输入详细要求", "装两把锁"), ("Address", "请输入详细地址", "上海市1号"), ("Shijian", "请输入时间段", "9:00-12:00"));
            // Picker index 1 is stored as "安装智能锁".
            Assert.Equal(new object[] { "李女士", "13933334444", "上海市1号", "", "", "装两把锁", "发布需求", "新添加", "", "安装智能锁", new DateTime(2027, 3, 8).ToString(), "9:00-12:00" }, LastRequest.ItemArray);
            Assert.Contains("提示 / 发布需求成功,请保持电话畅通! / 返回", Printed);
        }

        [Fact]
        public void FeedbackFromMyPageStoresContactAndQuestion()
        {
            // Tapping row 2 of MyListView on tab 3 opens the Fankui page.
            Find<ListView>(Tab(3), "MyListView").NotifyRowTapped(2);
            var page = Assert.IsType<Fankui>(Top);
            WalkFields(page, "Accept", ("Wenti", "输入你要反馈的问题", "搜索太慢"), ("Lianxi", "输入联系方式", "13955556666"));
            Assert.Equal(("13955556666", "搜索太慢", "反馈问题", "新添加"), ((string)LastRequest["cellphone"], (string)LastRequest["jieshao"], (string)LastRequest["type"], (string)LastRequest["state"]));
            Assert.Equal("", Find<Label>(page, "Tip").Text);
            Assert.Contains("提示 / 反馈成功！ / 返回", Printed);
            Tap(page, "Arrow");
            Assert.Null(Top);
        }

        [Fact]
        public void RegistrationChecksPasswordsThenTheUserCanLogIn()
        {
            app.MainPage.Navigation.PushModalAsync(new Wode());
            Tap(Top, "Zhuce");
            var page = Assert.IsType<Zhuce>(Top);
            // Password2 is listed twice: "abd" differs from "abc" and triggers the mismatch tip,
            // then the corrected value lets validation continue.
            WalkFields(page, "ButtonCommit", ("RealName", "请输入称呼", "赵六"), ("Mobile", "请输入账号", "13977778888"),
                ("Password", "请输入密码", "abc"), ("Password2", "请再次输入密码", "abd"), ("Password2", "两次密码不一致，请重新输入", "abc"),
                ("Email", "输入常用邮箱", "zhao@shop.example"));
            Assert.Contains("提示 / 账号注册成功 / 返回", Printed);
            Tap(page, "Arrow");

            var wode = Assert.IsType<Wode>(Top);
            // The checkbox must be ticked first; without it, login stops with the consent tip
            // shown in the next test.
            Find<CheckBox>(wode, "Checkbox").IsChecked = true;
            Type(wode, "Username", "13977778888");
            Type(wode, "Password", "abc");
            Tap(wode, "ButtonDenglu");
            Assert.Null(Top);
            Assert.Equal("赵六", Find<Label>(Tab(3), "Uname").Text);
        }

        [Fact]
        public void OlderLoginPageChecksConsentAccountAndPassword()
        {
            var wode = new Wode();
            app.MainPage.Navigation.PushModalAsync(wode);
            Tap(wode, "ButtonDenglu");
            Assert.Equal("请同意隐私政策", Find<Label>(wode, "Tip").Text);
            Find<CheckBox>(wode, "Checkbox").IsChecked = true;
            // An unknown account with a wrong password yields "请注册账号" rather than a password
            // error.
            WalkFields(wode, "ButtonDenglu", ("Username", "请输入账号", "13800000000"), ("Password", "请输入密码", "wrong"));
            Assert.Equal("请注册账号", Find<Label>(wode, "Tip").Text);
            Tap(wode, "ButtonYinsi");
            Assert.Equal("隐私政策", Find<Label>(Top, "Titletxt").Text);
            Tap(Top, "Arrow");
            Tap(wode, "Close");
            Assert.Null(Top);
            // The rejected login stores no token, so the read returns null.
            Assert.Null(Xamarin.Essentials.SecureStorage.GetAsync("denglu_token").Result);
        }
    }
}
