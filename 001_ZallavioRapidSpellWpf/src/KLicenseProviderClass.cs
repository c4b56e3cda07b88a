using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.IO.IsolatedStorage;
using System.IO;
using System.Security;

namespace Zallavio.RapidSpell.Wpf
{
    /// <summary>
    /// Provides methods for creating a license for license required controls.
    /// </summary>
    /// <devdoc>
    /// Extend this to provide your own licensing implementation.  
    /// </devdoc>
    public class KLicenseProvider : LicenseProvider
    {
        /// <summary>
        /// Sentinel below zero, so no trial message appears until a key check stores a day count.
        /// Every IsKeyValid call overwrites it.
        /// </summary>
        private static int trialDaysLeft = -9999;

        /// <summary>
        /// Name of the isolated storage file, scoped per user and per assembly, that holds the
        /// stored key.
        /// </summary>
        private static string settingsFileName = "Zallavio.RapidSpell.WPF";

        /// <summary>
        /// Set once a design-time licence has been issued to RapidSpellAsYouType or
        /// RapidSpellDialog. It enables the run-time fallback for RapidSpellChecker further down.
        /// </summary>
        private static bool designTimeLicenseFormUIControlsIssued = false;

        internal static bool haveShownTrialMessage = false;

        /// <summary>
        /// Copied from the last K checked in IsKeyValid and passed on to run-time licences.
        /// </summary>
        private static bool isTimeTrial = true;

        /// <summary>
        /// Initializes a new instance of the KLicenseProvider class.
        /// </summary>
        /// <devdoc>
        /// The default constructor.
        /// </devdoc>
        public KLicenseProvider()
        {
        }

        /// <summary>
        /// Returns a license.
        /// </summary>
        /// <overload>
        /// Handles the retrieval of a license from the licensing system.
        /// </overload>
        /// <param name="context">
        /// One of the LicenseContext values that specifies how the license should be handled.
        /// </param>
        /// <param name="type">The license type.</param>
        /// <param name="instance">An instance of the licensed object.</param>
        /// <param name="allowExceptions">
        /// <see langword="true"/> to indicate that external callers are given the license; <see langword="false"/> to indicate that external callers are denied the license.
        /// </param>
        /// <returns>A <see cref="License"/> type, or <see langword="null"/> if no license can be provided.</returns>
        /// <devdoc>
        /// Retrieves a valid license for the <see cref="Component"/> from the specified context.
        /// </devdoc>
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            // Stays null, meaning no licence, when the context is null or the usage mode is
            // neither design time nor run time.
            KLicense lic = null;
            //if we are at designtime, the 3 licensing UI controls (RapidSpellWebService, RapidSpellDialog, RapidSpellAsYouType) can all call GetLicense, so the LicenseManager will keep passing a new instance each time. This allows for checking the validity of the key and storing it
            if (context != null)
            {
                string key;
                
                if (context.UsageMode == LicenseUsageMode.Designtime)
                {
                    // A security exception from isolated storage is treated like a missing key,
                    // which leads to the temporary key below.
                    try
                    {
                        key = GetStoredKey();
                    }
                    catch (System.Security.SecurityException)
                    {
                        key = "";
                    }


                    if (key != null && key.Length != 0 && IsKeyValid(key ,type) )
                    {
                        lic = new KLicense(key, this);
                       
                        lic.designTime = true;

                        // Only trial keys leave a non-negative count here, because IsKeyValid has
                        // just refreshed this field for the key above.
                        if (trialDaysLeft >= 0)
                        {
                            Console.WriteLine("There are " + trialDaysLeft + " days left before your trial of Zallavio RapidSpell expires!");
                            lic.daysLeftOnTrial = trialDaysLeft;
                        }

                        if (type.Equals(typeof(RapidSpellAsYouType)) || type.Equals(typeof(RapidSpellDialog)))
                            designTimeLicenseFormUIControlsIssued = true;

                        // Saves the key in the context so that run time can read it back with
                        // GetSavedLicenseKey.
                        context.SetSavedLicenseKey(type, lic.LicenseKey);
                    }
                    else
                    {
                        //write a temporary key
                        try
                        {
                            SetStoredKey(KeyMaker.MakeTempKey(30));//30 days at designtime
                        }
                        catch (System.Security.SecurityException)
                        {
                            //will just use a trial key at designtime
                        }
                            // Once the temporary key is stored, the call repeats so the new key is
                            // read and validated on the next pass.
                            return GetLicense(context, type, instance, allowExceptions); //looks a bit weird but just trying it... could potentially lead to a loop
                    }
                }
                else if (context.UsageMode == LicenseUsageMode.Runtime)
                {

                    // At run time the key saved in the context for the entry assembly is checked
                    // first.
                    key = context.GetSavedLicenseKey(type, Assembly.GetEntryAssembly());
                    if (key != null && IsKeyValid(key, type) )
                    {
                        lic = new KLicense(key, this);
                        lic.designTime = false;
                        lic.isTimeTrial = isTimeTrial;
                    }
                    else if (type.Equals(typeof(RapidSpellChecker)) && designTimeLicenseFormUIControlsIssued == true) //if class designed in wpfc# IDE, runtime copies of RapidSpellChecker need to look for the design time version
                    {

                        // Fallback for RapidSpellChecker: reuse the stored design-time key and
                        // mark the licence as design time.
                        try
                        {
                            key = GetStoredKey();
                        }
                        catch (System.Security.SecurityException)
                        {
                            key = "";
                        }
                        // Unlike the design-time branch, an empty key still reaches IsKeyValid
                        // here, where it fails validation.
                        if (key != null && IsKeyValid(key, type))
                        {
                            lic = new KLicense(key, this);
                            lic.designTime = true;
                            lic.isTimeTrial = isTimeTrial;
                        }
                    }
                }
            }
            return lic;
        }

        /// <summary>
        /// Returns null when no settings file exists. It can throw SecurityException, which the
        /// callers catch.
        /// </summary>
        private string GetStoredKey() 
        {
            string key = null;

            key = IsolatedStorageLoad();

            return key;
        }

        /// <summary>
        /// Replaces the stored key with a single line. Returns the executing assembly's simple
        /// name, which is the part of FullName before the first comma.
        /// </summary>
        public static string SetStoredKey(string key)
        {
            IsolatedStorageFile isof = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null);
            Stream fileStream = new IsolatedStorageFileStream(settingsFileName,FileMode.Create,isof);
            if (fileStream != null)
            {
                using (StreamWriter fileWriter = new StreamWriter(fileStream))
                {
                    fileWriter.WriteLine(key);
                }
            }
            return System.Reflection.Assembly.GetExecutingAssembly().FullName.Split(new char[]{','})[0];
        }

        private void SetRegKey(string key) { //Sets ALL the license keys in the registry
        Microsoft.Win32.RegistryKey key_open = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("Zallavio.RapidSpell", true);

                key_open.SetValue(null, key);
            key_open.Close();
        }

        private string IsolatedStorageLoad() {
            string key = null;
            // Uses the same store scope as SetStoredKey. The two must agree or the stored key is
            // never found.
            IsolatedStorageFile isof = IsolatedStorageFile.GetStore(IsolatedStorageScope.User | IsolatedStorageScope.Assembly, null, null);
            // With no settings file there is no stored key, so null is returned and no file is
            // created.
            if (isof.GetFileNames(settingsFileName).Length == 0)
                return null;

            Stream fileStream = new IsolatedStorageFileStream(settingsFileName,FileMode.OpenOrCreate,isof);

            if (fileStream != null)
            {
                using (StreamReader fileReader = new StreamReader(fileStream))
                {
                    // Only the first line is read, matching the single line that SetStoredKey
                    // writes.
                    key = fileReader.ReadLine();
                }
            }
            return key;
            
        }

        /// <summary>
        /// Side effect: overwrites the static trialDaysLeft and isTimeTrial with this key's values,
        /// so read them straight after the call. The type argument plays no part in the check.
        /// </summary>
        internal static bool IsKeyValid(string key,Type type)
        {
            K k = new K();
            bool valid = k.cLic(key);
            trialDaysLeft = k.trialDaysLeft;
            isTimeTrial = k.isTimeTrial;
            return valid;
        }             
    }

    /// <summary>
    /// KLicense stores an instance of the license.
    /// </summary>
    /// <devdoc>
    /// Derive from License.
    /// </devdoc>
    class KLicense : License
    {
        private string key;
        private LicenseProvider provider;

        /// <summary>
        /// Returns -1 unless GetLicense copied a trial day count in at design time.
        /// </summary>
        public int TrialDaysLeft
        {
            get
            {
                return daysLeftOnTrial;
            }
        }


        internal int daysLeftOnTrial = -1;
        internal bool isTimeTrial = true;//assume safe
        public bool designTime;

        /// <summary>
        /// Initializes an instance of the <see cref="KLicense"/> class.
        /// </summary>
        /// <param name="key">A string containing the license key.</param>
        /// <param name="licProvider"><see cref="LicenseProvider"/> that created the license.</param>
        /// <devdoc>
        /// Constructor.
        /// </devdoc>
        public KLicense(string key, LicenseProvider provider)
        {
            this.key = key;
            this.provider = provider;
        }

        /// <summary>
        /// Gets the license key.
        /// </summary>
        /// <value>License key string</value>
        /// <devdoc>
        /// Gets the license key.
        /// </devdoc>
        public override string LicenseKey
        {
            get
            {
                return key;
            }
        }


        /// <summary>
        /// Frees up the License resource.
        /// </summary>
        /// <devdoc>
        /// Frees the license.
        /// </devdoc>
        public override void Dispose()
        {
            
            // After disposal, LicenseKey returns null.
            key = null;
        }
    }
}
