namespace App2.Model
{
    /// <summary>
    /// 用户数据模型
    /// </summary>
    public class User
    {
    }
}
