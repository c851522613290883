using System;
using System.Collections.Generic;
using Digital_Signage.DigitalSignageWebService;

namespace Digital_Signage.DAL
{
    /// <summary>
    /// informationBar.xml, read by the page that shows the slides.
    /// </summary>
    public class InformationBarItems
    {
        public string BackgroundColour { get; set; }
        public string TextColour { get; set; }
        public string BackgroundImageSrc { get; set; }
        public string GlobalBackgroundColour { get; set; }
        public string GlobalTextColour { get; set; }
        public string GlobalBackgroundImageSrc { get; set; }
        public List<InformationBarItem> Items { get; set; }
    }

    public class InformationBarItem
    {
        public string Text { get; set; }
        public string ImageSrc { get; set; }
        public bool IsGlobal { get; set; }
    }

    /// <summary>
    /// One timeslot of slides.xml, read by the page that shows the slides.
    /// </summary>
    public class DisplayTimeslot
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public List<DisplaySlide> Slides { get; set; }
    }

    public class DisplaySlide
    {
        public int SlideId { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// The folder the slide was unzipped into, whose files the page shows.
        /// </summary>
        public string Folder { get; set; }

        public DisplaySlide()
        {
        }

        public DisplaySlide(DigitalSignageSlideWithFullFileList slide, string slidesFolder)
        {
            SlideId = slide.SlideId;
            Title = slide.Title;
            Folder = slidesFolder + "\\" + slide.SlideId.ToString();
        }
    }

    public class DownloadSlidesResult
    {
        public List<DownloadSlideResult> DownloadedSlides { get; set; }
        public List<DownloadSlideResult> UpdatedSlides { get; set; }
        public List<string> SlideFoldersToDelete { get; set; }
    }

    public class DownloadSlideResult
    {
        public int SlideId { get; set; }
        public bool Succeeded { get; set; }
        /// <summary>
        /// In MB.
        /// </summary>
        public double FileSize { get; set; }
    }
}
