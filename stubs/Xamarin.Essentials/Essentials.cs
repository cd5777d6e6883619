// Stand-in for Xamarin.Essentials: the device's secure store (in memory for the process), the phone dialer and the browser.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        static readonly Dictionary<string, string> store = new Dictionary<string, string>();

        public static Task<string> GetAsync(string key) => Task.FromResult(store.TryGetValue(key, out var value) ? value : null);

        public static Task SetAsync(string key, string value)
        {
            store[key] = value;
            return Task.CompletedTask;
        }

        public static void RemoveAll() => store.Clear();
    }

    public static class PhoneDialer
    {
        /// <summary>
        /// 拨号：写出手机要拨的号码
        /// </summary>
        public static void Open(string number) => Console.WriteLine("拨打 " + number);
    }

    public static class Browser
    {
        /// <summary>
        /// 打开浏览器：写出手机要打开的网址
        /// </summary>
        public static Task OpenAsync(string uri)
        {
            Console.WriteLine("浏览器打开 " + uri);
            return Task.CompletedTask;
        }
    }
}
