using System;
using System.Xml.Serialization;

namespace Digital_Signage.DigitalSignageWebService
{
    // The types the site's SOAP service (namespace http://tempuri.org/) answers with.

    [XmlType(Namespace = "http://tempuri.org/")]
    public class LoginFromAuthCode
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string ErrorMessage { get; set; }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class AuthToken
    {
        public string token { get; set; }
        public DateTime expiryDate { get; set; }
        public string errorCode { get; set; }
        public string errorMessage { get; set; }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class TimeslotWithFullFileList
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public DigitalSignageSlideWithFullFileList[] Slides { get; set; }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class DigitalSignageSlideWithFullFileList
    {
        public int SlideId { get; set; }
        public string Title { get; set; }
        public int GeneratedSecondsAgo { get; set; }
        public int ZipFileSizeInKb { get; set; }
        public string DownloadUrl { get; set; }
        public SlideFile[] SlideFiles { get; set; }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class SlideFile
    {
        public string FilePath { get; set; }
        public int UpdatedSecondsAgo { get; set; }
        public int SizeInKb { get; set; }
        public string DownloadUrl { get; set; }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class SlideChanges
    {
        public string UpdatesDownloadUrl { get; set; }
        public string[] FilesToDelete { get; set; }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class InformationBarItems
    {
        public DateTime LastUpdated { get; set; }
        public string ImagesDownloadUrl { get; set; }
        public string BackgroundColour { get; set; }
        public string TextColour { get; set; }
        public string BackgroundImageSrc { get; set; }
        public string GlobalBackgroundColour { get; set; }
        public string GlobalTextColour { get; set; }
        public string GlobalBackgroundImageSrc { get; set; }
        public InformationBarItem[] Items { get; set; }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class InformationBarItem
    {
        public string Text { get; set; }
        public string ImageSrc { get; set; }
        public bool IsGlobal { get; set; }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class ImageForLocation
    {
        public string FileName { get; set; }
        public string Url { get; set; }
        public int UpdatedSecondsAgo { get; set; }
    }

    [XmlType(Namespace = "http://tempuri.org/")]
    public class CommandToRun
    {
        public string command { get; set; }
        public string options { get; set; }
    }
}
