/*
 * Declares the phone-call service PhonePage resolves on iOS and Windows Phone.
 */
namespace Selmelix    
{
    public interface IPhoneComposer  
    {
        void PhoneCall(string number);   
    }       
}
