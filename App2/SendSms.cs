/*
 * Builds a templated SMS send request and posts it as JSON over HTTP. Main collects template
 * parameters and passes them, with a comma-separated number list and credentials, to
 * buildRequestBody. That method nests a single request item inside a requestLists array, next to
 * the account, password and a status callback URL. Post serializes the Hashtable with Json.NET,
 * sends it as a UTF-8 HTTP/1.0 POST, prints the response text and returns it, or returns null if
 * any exception occurs. The nested classes declare typed shapes for a message and for key/value
 * extension entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Newtonsoft.Json;
namespace App2
{
    internal class SendSms
    {
        /// <summary>
        /// Returns null only when msisdn, smsTemplateId, account or password is null; paramValues
        /// and signature are stored as given, even when null.
        /// </summary>
        private static Hashtable buildRequestBody(string msisdn, string smsTemplateId, Dictionary<string, string> paramValues, string account, string password, string signature)
        {
            if (msisdn == null || smsTemplateId == null || account == null || password == null)
            {
                Console.WriteLine("buildRequestBody(): mobiles, templateId or templateParas or account or password is null.");
                return null;
            }
            Hashtable requestBody = new Hashtable();
            List<Hashtable> requestLists = new List<Hashtable>();
            Hashtable requestItem = new Hashtable();
            // RemoveEmptyEntries drops blank pieces, so "a,,b," yields two entries; pieces are not
            // trimmed, so " b" keeps its leading space.
            List<string> mobiles = msisdn.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries).ToList();
            requestItem.Add("mobiles", mobiles);
            requestItem.Add("templateId", smsTemplateId);
            requestItem.Add("templateParas", paramValues);
            requestItem.Add("signature", signature);
            // Exactly one item goes into the list, so every number shares the same template,
            // parameters and signature.
            requestLists.Add(requestItem);
            requestBody.Add("account", account);
            requestBody.Add("password", password);
            requestBody.Add("statusCallback", "https://ip:port/sms/notifySmsMessage");
            requestBody.Add("requestLists", requestLists);
            return requestBody;
        }

        public static void Main(string[] args)
        {
            Dictionary<string, string> tParam = new Dictionary<string, string>();
            tParam.Add("user", "$user");
            tParam.Add("email", "$email");
            // The three comma-separated numbers become a three-element mobiles list.
            Hashtable body = buildRequestBody("13800000001,13800000002,13800000003", "SMS_2003240016", tParam, "YOUR_ACCOUNT", "YOUR_PASSWORD", "【华为云】");
            if (body == null)
            {
                Console.WriteLine("body is null.");
                return;
            }
            Post("https://ip:port/common/sms/sendTemplateMessage", body);
            Console.ReadLine();
        }

        /// <summary>
        /// Any exception yields null, including non-success HTTP statuses, because GetResponse
        /// throws a WebException for those.
        /// </summary>
        public static string Post(string url, Hashtable pars)
        {
            HttpWebRequest request = null;
            // This tests for the substring anywhere in the url, not only as a prefix.
            if (url.Contains("https://"))
            {
                // ServicePointManager settings are process-wide, so these protocols also apply to
                // later requests in the process.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                request = (HttpWebRequest)WebRequest.CreateDefault(new Uri(url));
            }
            else
            {
                request = (HttpWebRequest)WebRequest.Create(url);
            }
            request.UserAgent = "Mozilla/5.0 (Windows NT 10.0; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/64.0.3282.167 Safari/537.36";
            request.Method = "POST";
            request.ContentType = "application/json";
            request.ProtocolVersion = HttpVersion.Version10;
            // Json.NET writes the Hashtables and Dictionary as JSON objects and the Lists as
            // arrays.
            string jsonPars = JsonConvert.SerializeObject(pars);
            byte[] data = Encoding.UTF8.GetBytes(jsonPars);
            Stream reqStream = null;
            HttpWebResponse myResponse = null;
            StreamReader streamReader = null;
            string result = "";
            try
            {
                // The whole body must be written to the request stream before GetResponse sends
                // the request and waits for the reply.
                reqStream = request.GetRequestStream();
                reqStream.Write(data, 0, data.Length);
                reqStream.Flush();
                myResponse = (HttpWebResponse)request.GetResponse();
                using (streamReader = new StreamReader(myResponse.GetResponseStream(), Encoding.UTF8))
                {
                    result = streamReader.ReadToEnd();
                    Console.WriteLine("result=" + result);
                }
                return result;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                // The finally block runs after both the return and the catch, so each object that
                // was created is released on every path.
                if (myResponse != null)
                {
                    myResponse.Close();
                }
                if (streamReader != null)
                {
                    streamReader.Close();
                }
                if (reqStream != null)
                {
                    reqStream.Close();
                }
                if (request != null)
                {
                    request.Abort();
                }
            }
        }

        /// <summary>
        /// Has the RemoteCertificateValidationCallback signature and accepts a certificate only
        /// when there are no SSL policy errors.
        /// </summary>
        public static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            return errors == SslPolicyErrors.None;
        }

        /// <summary>
        /// One key/value entry, used as an element of MtSmsMessage.extendInfos.
        /// </summary>
        public class NamedPatameter
        {
            public string key { get; set; }

            public string value { get; set; }
        }

        /// <summary>
        /// Lowercase property names match the JSON keys that buildRequestBody uses for a request
        /// item, plus messageId, extCode and extendInfos.
        /// </summary>
        public class MtSmsMessage
        {
            public List<string> mobiles { get; set; }

            public string templateId { get; set; }

            public Dictionary<string, string> templateParas { get; set; }

            public string signature { get; set; }

            public string messageId { get; set; }

            public string extCode { get; set; }

            public List<NamedPatameter> extendInfos { get; set; }
        }
    }
}
