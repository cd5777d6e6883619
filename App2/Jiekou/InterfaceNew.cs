/*
 * Declares a data-access contract in which queries return ADO.NET DataSets, while inserts and
 * other changes return an int, and several queries also hand back a DataSet through an out
 * parameter.
 */
using System.Data;

namespace App2.Jiekou
{
    public interface InterfaceNew
    {
        DataSet GetNews(string type, string state);

        /// <summary>
        /// Returns one DataSet and also assigns another through the out parameter, so callers must
        /// pass a variable to receive the second one.
        /// </summary>
        DataSet GetProductAPP(int type, string intro, int typeid, out DataSet ds);

        int AddAddress(string consignee, string cellphone, string address, string weixin, string name, string jieshao, string type, string state, string contents, string xuqiutype, string yy_date, string yy_shijian);

        void AddUSER(DataSet ds);

        int Addwebservicetext(string consignee, string cellphone);

        DataSet GetAvert(int type, int system);

        DataSet GetUser(string username, string password, out DataSet ds);

        int AddUser(string mobile, string realname, string password, string email);

        int ExitUser(string user_id, string user_name, string ip_access_token);

        int APP_Add_shoucang(string Staff_Name, string realname, int ProductID);

        DataSet APP_GET_PRODUCT_SHOUCANG(string Staff_Name, out DataSet ds);

        int APP_GET_PRODUCT_SHOUCANG_DETAIL(string Staff_Name, int ProductID);
    }
}
