// Stand-in for the Aliyun SMS service: writes the text message the phone would receive to standard output.
using System;

namespace App2
{
    public static class AliSendSms
    {
        /// <summary>
        /// 发送验证码短信：args[0] 手机号，args[1] 验证码
        /// </summary>
        public static void Main(string[] args)
        {
            Console.WriteLine($"短信 {args[0]}：您的验证码是 {args[1]}");
        }
    }
}
