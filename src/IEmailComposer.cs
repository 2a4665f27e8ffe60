/*
 * Declares the platform service EmailPage resolves to compose an email.
 */
namespace Selmelix     
{
    public interface IEmailComposer  
    {
        void SendEmail(string toAddress, string subject, string body);   
    }       
}
