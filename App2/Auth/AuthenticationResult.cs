namespace App2
{
    /// <summary>
    /// 身份验证的结果
    /// </summary>
    public class AuthenticationResult
    {
    }
}
