namespace ELSAVIO.Common.Sound
{
    using System;
    using System.IO;
    using System.Media;

    using ELSAVIO.Common.Logging;

    /// <summary>
    /// Plays sound files.
    /// </summary>
    public class Sounds
    {
        #region variables

        private static string Format = "{0}/{1}";
        /// <summary>
        /// Relative sound names are resolved under the "Sounds" folder of RegistryItem.BasePath.
        /// The value is computed once, when the type is first used.
        /// </summary>
        private static string PathSoundFileFolder = string.Format(Format, RegistryItem.BasePath, "Sounds");

        #endregion

        #region Instance types

        private string PathSoundFile { get; set; }

        private SoundPlayer SoundPlayer { get; set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="Sounds"/> class.
        /// </summary>
        public Sounds()
        {
            this.SoundPlayer = new SoundPlayer();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Sounds"/> class.
        /// </summary>
        /// <param name="aSoundFile">a sound file.</param>
        public Sounds(string aSoundFile)
            : this()
        {
            this.Set(aSoundFile);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Sounds"/> class.
        /// </summary>
        /// <param name="aSoundFileFolder">a sound file folder.</param>
        /// <param name="aSoundFile">a sound file.</param>
        public Sounds(string aSoundFileFolder, string aSoundFile)
            : this()
        {
            this.Set(aSoundFileFolder, aSoundFile);
        }

        /// <summary>
        /// Sets the specified file.
        /// </summary>
        /// <param name="aSoundFile">a sound file.</param>
        public void Set(string aSoundFile)
        {
            // A rooted path is used as is. A relative name is looked up in the sound folder.
            if (Path.IsPathRooted(aSoundFile))
            {
                this.SoundPlayer.SoundLocation = aSoundFile;
            }
            else
            {
                this.SoundPlayer.SoundLocation = Path.Combine(PathSoundFileFolder, aSoundFile);
            }
        }

        /// <summary>
        /// Sets the specified file.
        /// </summary>
        /// <param name="aSoundFileFolder">a sound file folder.</param>
        /// <param name="aSoundFile">a sound file.</param>
        public void Set(string aSoundFileFolder, string aSoundFile)
        {
            // A rooted file keeps only its file name and is looked up in the given folder.
            // Relative names are resolved there as well.
            if (Path.IsPathRooted(aSoundFile))
            {
                this.SoundPlayer.SoundLocation = Path.Combine(aSoundFileFolder, Path.GetFileName(aSoundFile));
            }
            else
            {
                this.SoundPlayer.SoundLocation = Path.Combine(aSoundFileFolder, aSoundFile);
            }

        }

        /// <summary>
        /// Plays this instance.
        /// </summary>
        public void Play()
        {
            // Errors while loading or playing are logged, not thrown, so a missing sound never
            // interrupts the caller.
            try
            {
                this.SoundPlayer.Play();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

        }

        /// <summary>
        /// Plays the synchronous.
        /// </summary>
        public void PlaySync()
        {
            try
            {
                // Blocks the calling thread until the sound has finished. Errors are logged as in
                // Play.
                this.SoundPlayer.PlaySync();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Plays a single file.
        /// </summary>
        /// <param name="aSoundFile">the file</param>
        public static void Play(string aSoundFile)
        {
            // Unlike the instance methods, this overload blocks until the sound ends and lets
            // exceptions reach the caller.
            if (!Path.IsPathRooted(aSoundFile))
            {
                aSoundFile = Path.Combine(PathSoundFileFolder, aSoundFile);
            }

            SoundPlayer player = new SoundPlayer(aSoundFile);
            player.PlaySync();
        }
    }
}
