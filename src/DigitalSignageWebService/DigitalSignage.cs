using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Digital_Signage.DigitalSignageWebService
{
    /// <summary>
    /// Client of the site's SOAP service (ASMX, document/literal).
    /// </summary>
    [WebServiceBinding(Name = "DigitalSignageSoap", Namespace = "http://tempuri.org/")]
    public class DigitalSignage : SoapHttpClientProtocol
    {
        [SoapDocumentMethod("http://tempuri.org/GetLoginFromAuthCode", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public LoginFromAuthCode GetLoginFromAuthCode(string authCode)
        {
            return (LoginFromAuthCode)Invoke("GetLoginFromAuthCode", new object[] { authCode })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/GetAuthTokenWithUniqueDeviceId", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public AuthToken GetAuthTokenWithUniqueDeviceId(string username, string password, string uniqueDeviceId, string apiVersion)
        {
            return (AuthToken)Invoke("GetAuthTokenWithUniqueDeviceId", new object[] { username, password, uniqueDeviceId, apiVersion })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/GetNext24HoursSlidesWithFullFileList", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public TimeslotWithFullFileList[] GetNext24HoursSlidesWithFullFileList(string authToken)
        {
            return (TimeslotWithFullFileList[])Invoke("GetNext24HoursSlidesWithFullFileList", new object[] { authToken })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/GetSlidesChangesSecondsAgo", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public SlideChanges GetSlidesChangesSecondsAgo(string authToken, int slideId, int secondsAgo)
        {
            return (SlideChanges)Invoke("GetSlidesChangesSecondsAgo", new object[] { authToken, slideId, secondsAgo })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/GetInformationBar", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public InformationBarItems GetInformationBar(string authToken)
        {
            return (InformationBarItems)Invoke("GetInformationBar", new object[] { authToken })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/GetImagesForALocation", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public ImageForLocation[] GetImagesForALocation(string authToken)
        {
            return (ImageForLocation[])Invoke("GetImagesForALocation", new object[] { authToken })[0];
        }

        [SoapDocumentMethod("http://tempuri.org/SendDeviceDataAndGetCommands", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public CommandToRun[] SendDeviceDataAndGetCommands(string authToken, string uniqueDeviceId, string operatingSystem, string deviceData, string availableCommands)
        {
            return (CommandToRun[])Invoke("SendDeviceDataAndGetCommands", new object[] { authToken, uniqueDeviceId, operatingSystem, deviceData, availableCommands })[0];
        }
    }
}
