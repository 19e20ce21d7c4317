using System;

namespace VELVORA.Core.Data
{
    /// <summary>
    /// The data behind a lookup: loaded on first use and again after Invalidate.
    /// </summary>
    public abstract class LoaderModel
    {
        private bool isLoaded;

        public event EventHandler Loaded;

        public void Load()
        {
            if (isLoaded && !MustReload)
            {
                return;
            }
            ReloadData();
            isLoaded = true;
            Loaded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Reads the data again now.
        /// </summary>
        public void Reload()
        {
            Invalidate();
            Load();
        }

        /// <summary>
        /// Makes the next Load read the data again.
        /// </summary>
        public void Invalidate()
        {
            isLoaded = false;
        }

        protected abstract void ReloadData();

        /// <summary>
        /// True: Load reads the data again even when it is loaded.
        /// </summary>
        protected virtual bool MustReload => false;
    }
}
