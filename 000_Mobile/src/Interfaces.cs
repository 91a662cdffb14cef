/*
 * Declares the device services that shared code reaches through interfaces and each platform
 * supplies. They cover storage of photos, their full-size copies and overlay frames, app and
 * gallery actions, and the entry popup. They also cover Facebook and Google sign-in, toasts, the
 * toolbar title, the app version and the screen wake lock. Only signatures are given here, so
 * every behaviour, path layout and error rule lies with the implementations.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Mobile.Controls;
using Mobile.Models;

namespace Mobile.Interfaces
{
    /// <summary>
    /// Stores captured photos, their full-size copies and the overlay frames on the device.
    /// </summary>
    public interface IStorageManager
    {
        Task<string> Save(byte[] bytes, Guid fullSizeImageGuid, bool edited);
        Task<string> SaveFullSizedImage(byte[] bytes, Guid fullSizeImageGuid, bool edited);
        Task<string> SaveFrameForFullSizedImage(byte[] bytes, Guid fullSizeImageGuid);
        Task<string> SaveFrame(byte[] bytes, string fileName, string columnId, bool portrait);
        bool CheckColumnFramesExist(string columnId, bool portrait);
        Task CheckOrSaveDefaultFrames();
        void GalleryAdd(string filePath, string albumName = "");
        IEnumerable<string> GetGalleryImages();
        IEnumerable<string> GetSavedFrames(bool portrait);
        bool DeleteFile(string fileName);
        string FramesPath { get; }
        string GalleryPath { get; }
        string GalleryPathHQ { get; }
        string GalleryPathFramesForHqImages { get; }
    }

    public interface IDeviceUtils
    {
        void ExitApplication();
        bool ShouldCheckPermissionStatus();
        void ShowFeedbackScreen();
        bool PlayWavFile();
        void OpenGallery(string path);
        void CleanMemoryCaches();
    }

    public interface IEntryPopupLoader
    {
        void ShowPopup(EntryPopup popup);
        /// <summary>
        /// Converts density-independent pixels to device pixels, as needed when a platform popup
        /// sizes its padding or views.
        /// </summary>
        int DpToPx(int dp);
    }

    public interface IFacebookManager
    {
        void Logout();
    }

    public interface IGoogleManager
    {
        /// <summary>
        /// Login reports through a callback rather than a returned Task, so a caller has to
        /// continue its work inside loginCompleted.
        /// </summary>
        void Login(Action<GoogleLoginModel> loginCompleted);
        void Logout();
    }

    public interface IToast
    {
        void SendToast(string message);
    }

    public interface IToolbarUtil
    {
        void SetToolbarTitle(string title);
    }

    public interface IAppVersion
    {
        string GetVersion();
        int GetBuild();
    }

    public interface IWakeLockUtil
    {
        void ChangeLock(bool isLocked);
    }
}
