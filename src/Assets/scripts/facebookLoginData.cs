/*
 * Keeps one shared set of login details in memory: platform, user name, profile picture sprite,
 * user ID, Facebook ID and a OneSignal user ID. Instance returns the object created when the type
 * initializes, so values set through it are seen by every later reader. Nothing here saves them
 * beyond the running process.
 */
using UnityEngine;

namespace Assets.scripts
{
    public class facebookLoginData
    {
        #region MEMBERS
        /// <summary>
        /// Created eagerly when the type initializes. The class declares no constructor, so calling
        /// new facebookLoginData() still makes a separate object that does not share these values.
        /// </summary>
        private static facebookLoginData instance = new facebookLoginData();
        private string _oneSignalUserID;
        private string _platform;
        private string _userName;
        private Sprite _profilePicture;
        private string _userID;
        private string _facebookID;

        #endregion
        public static facebookLoginData Instance
        {
            get
            {
                return instance;
            }
        }

        #region PROPERTIES

        public string Platform
        {
            get { return _platform; }
            set { _platform = value; }
        }

        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        public Sprite ProfilePicture
        {
            get { return _profilePicture; }
            set { _profilePicture = value; }
        }

        public string FacebookID
        {
            get { return _facebookID; }
            set { _facebookID = value; }
        }

        public string UserID
        {
            get { return _userID; }
            set { _userID = value; }
        }

        public string OneSignalUserID
        {
            get { return _oneSignalUserID; }
            set { _oneSignalUserID = value; }
        }
        #endregion
    }
}
