/*
 * Adapts the InterfaceNew contract to XamlService by passing each call and its arguments straight
 * on to one XamlService object held by the instance. Most methods return the service's own result.
 * For queries where the service fills a DataSet through an out parameter, that DataSet is also
 * handed back as the return value.
 */
using System.Data;
using App2.Droid.MyService;
using App2.Jiekou;

namespace App2.Droid.Shixian
{
    public class ShixianNew : InterfaceNew
    {
        /// <summary>
        /// Created along with the object and shared by every method, so all calls on one instance
        /// go through the same service object.
        /// </summary>
        XamlService xamlService = new XamlService();
        public int AddAddress(string consignee, string cellphone, string address, string weixin, string name, string jieshao, string type, string state, string contents, string xuqiutype, string yy_date, string yy_shijian)
        {
            xamlService.AddUserAddress(consignee, cellphone, address, weixin, name, jieshao, type, state, contents, xuqiutype, yy_date, yy_shijian);
            // The value 1 is returned whatever AddUserAddress does; only an exception thrown by
            // the call reaches the caller.
            return 1;
        }

        public void AddUSER(DataSet ds)
        {
            xamlService.AddLianxian(ds);
        }

        public int AddUser(string mobile, string realname, string password, string email)
        {
            return xamlService.AddStaff_APP(mobile, realname, password, email);
        }

        public int Addwebservicetext(string consignee, string cellphone)
        {
            return xamlService.Addwebservice(consignee, cellphone);
        }

        public int APP_Add_shoucang(string Staff_Name, string realname, int ProductID)
        {
            return xamlService.APP_Add_shoucang(Staff_Name, realname, ProductID);
        }

        /// <summary>
        /// The returned DataSet and the out parameter are the same object set by
        /// GET_PRODUCT_SHOUCANG, so callers may read either.
        /// </summary>
        public DataSet APP_GET_PRODUCT_SHOUCANG(string Staff_Name, out DataSet ds)
        {
            xamlService.GET_PRODUCT_SHOUCANG(Staff_Name, out ds);
            return ds;
        }

        public int APP_GET_PRODUCT_SHOUCANG_DETAIL(string Staff_Name, int ProductID)
        {
            return xamlService.APP_GET_PRODUCT_SHOUCANG_DETAIL(Staff_Name, ProductID);
        }

        public int ExitUser(string user_id, string user_name, string ip_access_token)
        {
            return xamlService.APP_Staff_Exit(user_id, user_name, ip_access_token);
        }

        /// <summary>
        /// Turns the service's out-parameter result into a plain return value, since this method
        /// has no out parameter of its own.
        /// </summary>
        public DataSet GetAvert(int type, int system)
        {
            DataSet ds;
            xamlService.GetAD(type, system, out ds);
            return ds;
        }

        public DataSet GetNews(string type, string state)
        {
            return xamlService.News(type, state);
        }

        /// <summary>
        /// As with the favourites query, the return value is the same DataSet the service wrote to
        /// ds.
        /// </summary>
        public DataSet GetProductAPP(int type, string intro, int typeid, out DataSet ds)
        {

            xamlService.GetProductAPP(type, intro, typeid, out ds);
            return ds;

        }

        /// <summary>
        /// Returns the DataSet that GetUsers wrote to ds, so the out parameter and the return value
        /// refer to one object.
        /// </summary>
        public DataSet GetUser(string username, string password, out DataSet ds)
        {
            xamlService.GetUsers(username, password, out ds);
            return ds;
          
        }
    }
}
