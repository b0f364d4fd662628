// Replacement for the EasyStorage library, written from the game's calls: a shared save device
// that is chosen at once on the Update after PromptForDevice, and saves and loads real files in
// the storage device's containers (the folders SavedGames/<container> in the working directory).
using System;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;

namespace EasyStorage
{
    public enum Language
    {
        French
    }

    public static class EasyStorageSettings
    {
        /// <summary>The languages EasyStorage's prompts may be shown in; the stand-in shows no prompts.</summary>
        public static void SetSupportedLanguages(params Language[] languages)
        {
        }
    }

    public delegate void FileAction(Stream stream);

    public enum SaveDeviceEventResponse
    {
        Nothing,
        Force
    }

    public class SaveDeviceEventArgs : EventArgs
    {
        public SaveDeviceEventResponse Response { get; set; }
    }

    public class SaveDevicePromptEventArgs : EventArgs
    {
    }

    public interface ISaveDevice
    {
        bool FileExists(string containerName, string fileName);
        void Delete(string containerName, string fileName);
        bool Save(string containerName, string fileName, FileAction saveAction);
        bool Load(string containerName, string fileName, FileAction loadAction);
    }

    public class SharedSaveDevice : IGameComponent, IUpdateable, ISaveDevice
    {
        StorageDevice storageDevice;
        bool promptRequested;

        public event EventHandler DeviceSelected;
        // The console's one device is neither cancelled nor removed, so these are never raised.
#pragma warning disable 67
        public event EventHandler<SaveDeviceEventArgs> DeviceSelectorCanceled;
        public event EventHandler<SaveDeviceEventArgs> DeviceDisconnected;
        public event EventHandler<SaveDevicePromptEventArgs> DeviceReselectPromptClosed;
#pragma warning restore 67

        public bool Enabled { get { return true; } }

        public void Initialize() { }

        /// <summary>Asks for a device; the console has one, which the next Update chooses.</summary>
        public void PromptForDevice()
        {
            promptRequested = true;
        }

        public void Update(GameTime gameTime)
        {
            if (promptRequested)
            {
                promptRequested = false;
                storageDevice = new StorageDevice();
                if (DeviceSelected != null) DeviceSelected(this, EventArgs.Empty);
            }
        }

        public bool FileExists(string containerName, string fileName)
        {
            return storageDevice != null && File.Exists(PathOf(containerName, fileName));
        }

        public void Delete(string containerName, string fileName)
        {
            File.Delete(PathOf(containerName, fileName));
        }

        public bool Save(string containerName, string fileName, FileAction saveAction)
        {
            if (storageDevice == null) return false;
            using (FileStream stream = File.Create(PathOf(containerName, fileName)))
            {
                saveAction(stream);
            }
            return true;
        }

        public bool Load(string containerName, string fileName, FileAction loadAction)
        {
            if (storageDevice == null) return false;
            using (FileStream stream = File.OpenRead(PathOf(containerName, fileName)))
            {
                loadAction(stream);
            }
            return true;
        }

        string PathOf(string containerName, string fileName)
        {
            using (StorageContainer container = storageDevice.OpenContainer(containerName))
            {
                return Path.Combine(container.Path, fileName);
            }
        }
    }
}
