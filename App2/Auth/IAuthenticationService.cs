/*
 * Declares an asynchronous authentication contract whose single method yields an
 * AuthenticationResult.
 */
using System.Threading.Tasks;

namespace App2
{
    public interface IAuthenticationService
    {
        Task<AuthenticationResult> Authentication();
    }
}
