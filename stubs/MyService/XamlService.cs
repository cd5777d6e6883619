// Stand-in for the shop's web service (the proxy App2.Droid.MyService.XamlService that ShixianNew calls): the shop's
// tables in one in-memory DataSet shared by every instance, as on one server, loaded at first use from shop.json beside it.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;

namespace App2.Droid.MyService
{
    public class XamlService
    {
        static readonly Lazy<DataSet> db = new Lazy<DataSet>(Load);

        static DataSet Load()
        {
            var ds = JsonConvert.DeserializeObject<DataSet>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "shop.json")));
            foreach (var table in new[] { "requests:consignee,cellphone,address,weixin,name,jieshao,type,state,contents,xuqiutype,yy_date,yy_shijian",
                "favourites:Staff_Name,realname,ProductID", "logouts:user_id,user_name,ip_access_token" })
            {
                var t = ds.Tables.Add(table.Split(':')[0]);
                foreach (var column in table.Split(':')[1].Split(','))
                    t.Columns.Add(column);
            }
            return ds;
        }

        static DataTable Table(string name) => db.Value.Tables[name];

        static DataSet Result(DataTable schema, IEnumerable<DataRow> rows)
        {
            var t = schema.Clone();
            foreach (var row in rows)
                t.ImportRow(row);
            var ds = new DataSet();
            ds.Tables.Add(t);
            return ds;
        }

        static DataSet Rows(string table, Func<DataRow, bool> match) => Result(Table(table), Table(table).AsEnumerable().Where(match).ToList());

        static int Insert(string table, params object[] values)
        {
            Table(table).Rows.Add(values);
            return 1;
        }

        static IEnumerable<DataRow> Favourites(string staffName) => Table("favourites").AsEnumerable().Where(r => (string)r["Staff_Name"] == staffName);

        /// <summary>
        /// type 1: typeid 类的产品中名称或简介含 intro 的（% 为通配符）；type 2: 全部产品，推荐的在前
        /// </summary>
        public void GetProductAPP(int type, string intro, int typeid, out DataSet ds)
        {
            var products = Table("products").AsEnumerable();
            if (type == 1)
            {
                var like = new Regex(Regex.Escape(intro ?? "").Replace("%", ".*"));
                products = products.Where(r => Convert.ToInt32(r["typeid"]) == typeid && (like.IsMatch((string)r["name"]) || like.IsMatch((string)r["intro"])));
            }
            else
            {
                products = products.OrderByDescending(r => (bool)r["isTop"]);
            }
            ds = Result(Table("products"), products.ToList());
        }

        public void GetAD(int type, int system, out DataSet ds)
        {
            ds = Rows("adverts", r => Convert.ToInt32(r["type"]) == type && Convert.ToInt32(r["system"]) == system);
        }

        public DataSet News(string type, string state) => Rows("news", r => (string)r["type"] == type && (string)r["state"] == state);

        public void GetUsers(string username, string password, out DataSet ds)
        {
            ds = Rows("users", r => (string)r["Mobile"] == username && (string)r["Password"] == password);
        }

        public int AddStaff_APP(string mobile, string realname, string password, string email)
        {
            return Table("users").AsEnumerable().Any(r => (string)r["Mobile"] == mobile) ? 0 : Insert("users", mobile, realname, password, email);
        }

        public void AddLianxian(DataSet ds)
        {
            foreach (DataRow row in ds.Tables[0].Rows)
                Insert("users", row["Mobile"], row["RealName"], row["Password"], row["Email"]);
        }

        public int AddUserAddress(string consignee, string cellphone, string address, string weixin, string name, string jieshao, string type, string state, string contents, string xuqiutype, string yy_date, string yy_shijian)
        {
            return Insert("requests", consignee, cellphone, address, weixin, name, jieshao, type, state, contents, xuqiutype, yy_date, yy_shijian);
        }

        public int Addwebservice(string consignee, string cellphone) => Insert("requests", consignee, cellphone);

        /// <summary>
        /// 收藏：未收藏则加入并返回 1，已收藏则取消并返回 0
        /// </summary>
        public int APP_Add_shoucang(string Staff_Name, string realname, int ProductID)
        {
            var row = Favourites(Staff_Name).FirstOrDefault(r => (string)r["ProductID"] == ProductID.ToString());
            if (row == null)
                return Insert("favourites", Staff_Name, realname, ProductID.ToString());
            row.Delete();
            return 0;
        }

        public int APP_GET_PRODUCT_SHOUCANG_DETAIL(string Staff_Name, int ProductID)
        {
            return Favourites(Staff_Name).Any(r => (string)r["ProductID"] == ProductID.ToString()) ? 1 : 0;
        }

        public void GET_PRODUCT_SHOUCANG(string Staff_Name, out DataSet ds)
        {
            var ids = Favourites(Staff_Name).Select(r => (string)r["ProductID"]).ToList();
            ds = Rows("products", r => ids.Contains(r["id"].ToString()));
        }

        public int APP_Staff_Exit(string user_id, string user_name, string ip_access_token)
        {
            Insert("logouts", user_id, user_name, ip_access_token);
            return Table("users").AsEnumerable().Any(r => (string)r["Mobile"] == user_id) ? 1 : 0;
        }
    }
}
