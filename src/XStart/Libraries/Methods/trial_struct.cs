/*
 * Works out whether the program is registered, in trial or expired, using marker files in the
 * application folder and values under the current user's registry hive. DoRegistration checks a
 * name and numeric code through IsCodeValid. If they pass, it clears the trial state, creates a
 * registered marker file and stores the name, a transformed code and a fingerprint of that file's
 * creation time. GetTrialStatus reads those values back and repeats the check. If that fails, it
 * falls back to a trial start date kept in the registry with offsets, and creates an expired
 * marker once the day count leaves the trial range. Both validation paths also consult banned
 * entries read from cvar.dat under the roaming application data folder.
 */
using System;
using System.IO;
using Microsoft.Win32;
using XStart.Libraries.Variables;

namespace XStart.Libraries.Methods
{
    /// <summary>
    /// Has no instance fields, only constants, so every method rebuilds its state from disk and
    /// registry on each call.
    /// </summary>
    public struct trial_struct
    {
        /// <summary>
        /// Both marker names are joined to V.Path.ApplicationPath. If expiratedFile exists, the
        /// trial counts as over; registratedFile must exist before registration is even checked.
        /// </summary>
        private const string expiratedFile = "xvar.dat";
        private const string registratedFile = "zvar.dat";
        /// <summary>
        /// Subkey under HKEY_CURRENT_USER holding the offset trial start date; DoRegistration
        /// deletes it.
        /// </summary>
        private const string trialKey = "Software\\Lib7";
        /// <summary>
        /// Scans cvar.dat for lines starting with "x" and returns the rest of the line split on
        /// '*', so "x12*34" gives {"12","34"}. A later matching line replaces an earlier one. If
        /// the file is missing or unreadable, the result is a single empty string.
        /// </summary>
        private string[] ReadCodeBanned()
        {
            string[] DataR = new string[1];
            DataR[0] = "";
            try
            {
                FileStream FS = new FileStream(
                    Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Lordero\\XStart\\cvar.dat",
                    FileMode.Open, FileAccess.Read);
                StreamReader SR = new StreamReader(FS, true);
                string strLine = "";
                while (strLine != null)
                {
                    strLine = SR.ReadLine();
                    // A line that is only "x" is skipped because the length must exceed one.
                    if (strLine != null && strLine.Length > 0 && strLine.Substring(0, 1) == "x" && strLine.Length > 1)
                    {
                        if (strLine.IndexOf('*') == -1)
                        {
                            DataR[0] = strLine.Substring(1);
                        }
                        else
                        {
                            DataR = strLine.Substring(1).Split('*');
                        }
                    }
                }
                SR.Close();
                FS.Close();
                SR = null;
                FS = null;
            }
            catch (Exception)
            {
            }
            return DataR;
        }
        /// <summary>
        /// Same scan as ReadCodeBanned, but for lines starting with "z", which hold banned names.
        /// </summary>
        private string[] ReadNameBanned()
        {
            string[] DataR = new string[1];
            DataR[0] = "";
            try
            {
                FileStream FS = new FileStream(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Lordero\\XStart\\cvar.dat", FileMode.Open, FileAccess.Read);
                StreamReader SR = new StreamReader(FS, true);
                string strLine = "";
                while (strLine != null)
                {
                    strLine = SR.ReadLine();
                    if (strLine != null && strLine.Length > 0 && strLine.Substring(0, 1) == "z" && strLine.Length > 1)
                    {
                        if (strLine.IndexOf('*') == -1)
                        {
                            DataR[0] = strLine.Substring(1);
                        }
                        else
                        {
                            DataR = strLine.Substring(1).Split('*');
                        }
                    }
                }
                SR.Close();
                FS.Close();
                SR = null;
                FS = null;
            }
            catch (Exception)
            {
            }
            return DataR;
        }
        /// <summary>
        /// Rejects banned codes and names first, then reads fullCode as decimal digits: four digits
        /// choose a tier, four more give a count, and the remainder, halved, must equal the sum of
        /// the name's characters.
        /// </summary>
        private bool IsCodeValid(string name, long fullCode)
        {
            string[] CodeB = ReadCodeBanned();
            string[] NameB = ReadNameBanned();
            int level;
            for (level = 0; level < CodeB.Length; level++)
            {
                if (CodeB[level].Length > 0 && CodeB[level] != "" && CodeB[level]
                    != null)
                {
                    // Banned entries are kept in control form, so each is converted with
                    // CodeControlToCode before comparing. A non-numeric entry makes long.Parse
                    // throw out of this method.
                    if (fullCode.ToString() == CodeControlToCode(long.Parse(CodeB[level])).ToString())
                        {
                            return false;
                        }
                }
            }
            CodeB = null;
            for (level = 0; level < NameB.Length; level++)
            {
                if (NameB[level].Length > 0 && name == NameB[level])
                {
                            return false;
                }
            }
            NameB = null;
            // The code needs at least nine digits. Fewer than eight throws
            // IndexOutOfRangeException, and exactly eight leaves an empty tail that long.Parse
            // rejects.
            string codeStr = fullCode.ToString();
            int createdPart1 = 0;
            // Subtracting 0x30 turns an ASCII digit into its value, so a string starting "3150"
            // gives createdPart1 = 3150.
            createdPart1 += (codeStr[0] - 0x30) * 1000;
            createdPart1 += (codeStr[1] - 0x30) * 100;
            createdPart1 += (codeStr[2] - 0x30) * 10;
            createdPart1 += (codeStr[3] - 0x30);

            int createdPart2 = 0;
            createdPart2 += (codeStr[4] - 0x30) * 1000;
            createdPart2 += (codeStr[5] - 0x30) * 100;
            createdPart2 += (codeStr[6] - 0x30) * 10;
            createdPart2 += (codeStr[7] - 0x30);

            // The count is 9557 minus the second group, so "9556" gives 1 and "9547" gives 10.
            int createdPart = 9557 - createdPart2;
            long thisCode = long.Parse(codeStr.Substring(8));
            // Integer division drops the remainder, so tails 262 and 263 both give 131.
            thisCode /= 2;

            bool errorPart2 = false;
            // Each accepted tier admits one band of counts: 3150 needs exactly 1, 2250 needs 2 to
            // 10, 2150 needs 11 to 100, 1250 needs 101 to 1000 and 1150 needs more than 1000. Any
            // other tier fails.
            switch (createdPart1)
            {
                case 3150:
                    if (createdPart != 1)
                    {
                        errorPart2 = true;
                    }
                    break;

                case 2250:
                    if (createdPart <= 1 || createdPart >= 11)
                    {
                        errorPart2 = true;
                    }
                    break;

                case 2150:
                    if (createdPart <= 10 || createdPart >= 101)
                    {
                        errorPart2 = true;
                    }
                    break;

                case 1250:
                    if (createdPart <= 100 || createdPart >= 1001)
                    {
                        errorPart2 = true;
                    }
                    break;

                case 1150:
                    if (createdPart <= 1000)
                    {
                        errorPart2 = true;
                    }
                    break;

                default:
                    errorPart2 = true;
                    break;
            }
            if (errorPart2)
            {
                return false;
            }

            // Sums UTF-16 code units, so the name "AB" gives 65 + 66 = 131.
            long nameSum = 0;
            for (level = 0; level < name.Length; level++)
            {
                nameSum += (uint)name[level];
            }
            if (nameSum == thisCode)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Decodes the stored control code the same way GetTrialStatus does and reads only the
        /// count group. It maps 1 to 300 to a client count and anything above 300 to unlimited. The
        /// name and tier are not checked. A missing key, non-numeric value or short code ends in
        /// the catch and returns "None".
        /// </summary>
        public string GetLicenceType()
        {
            VariablesLib V = new VariablesLib();
            try
            {
                RegistryKey Regedit = Registry.CurrentUser.OpenSubKey(V.Path.ProgramKey);
                string RegName = (string)Regedit.GetValue("RegName");
                string RegControlCode = (string)Regedit.GetValue("RegControlCode");
                long code = long.Parse(RegControlCode);
                // Removes the offset DoRegistration adds before converting back.
                code -= 12211458;
                code = CodeControlToCode(code);
                string codeStr = code.ToString();
                int createdPart2 = 0;
                createdPart2 += (codeStr[4] - 0x30) * 1000;
                createdPart2 += (codeStr[5] - 0x30) * 100;
                createdPart2 += (codeStr[6] - 0x30) * 10;
                createdPart2 += (codeStr[7] - 0x30);

                int createdPart = 9557 - createdPart2;
                if (createdPart > 0 && createdPart < 301)
                    return createdPart + " client license(s)";
                if (createdPart > 300)
                    return "Unlimited client licenses";

                return "None";
            }
            catch
            {
            }
            return "None";
        }
        /// <summary>
        /// Example: code 10 becomes 146, and CodeControlToCode(146) = 140 / 14 = 10. Values not of
        /// the form 14k + 6 are truncated by the integer division.
        /// </summary>
        private long CodeToCodeControl(long code)
        {
            return ((code * 14) + 6);
        }
        private long CodeControlToCode(long codeControl)
        {
            return ((codeControl - 6) / 14);
        }
        /// <summary>
        /// Returns true as soon as IsCodeValid passes. Failures while deleting the trial key,
        /// creating the marker or writing the registry are caught and ignored.
        /// </summary>
        public bool DoRegistration(string name, long code)
        {
            VariablesLib V = new VariablesLib();
            if (IsCodeValid(name, code))
            {
                try
                {
                    Registry.CurrentUser.DeleteSubKey(trialKey);
                }
                catch
                {
                }

                if (File.Exists(V.Path.ApplicationPath + "\\" + expiratedFile))
                {
                    File.Delete(V.Path.ApplicationPath + "\\" + expiratedFile);
                }
                string thisShell = "";
                try
                {
                    // The Shell value joins minute, month and day without padding; minute 5 on the
                    // 14th of month 3 gives "5314". GetTrialStatus recomputes it from the same
                    // file, so recreating the file changes the expected value.
                    File.Create(V.Path.ApplicationPath + "\\" + registratedFile);
                    DateTime appCreationDate = File.GetCreationTime(V.Path.ApplicationPath + "\\" + registratedFile);
                    thisShell = appCreationDate.Minute.ToString() + appCreationDate.Month.ToString() + appCreationDate.Day.ToString();
                }
                catch
                {
                }
                try
                {
                    // CreateSubKey makes sure the key exists; it is then reopened with write
                    // access before the values are set.
                    RegistryKey RegKey = Registry.CurrentUser.CreateSubKey(V.Path.ProgramKey);
                    // write
                    RegKey = Registry.CurrentUser.OpenSubKey(V.Path.ProgramKey, true);
                    RegKey.SetValue("RegName", name);
                    // Stored as code × 14 + 6 + 12211458, so code 10 is saved as "12211604".
                    string RegControlCode = (CodeToCodeControl(code) + 12211458).ToString();

                    RegKey.SetValue("RegControlCode", RegControlCode);
                    RegKey.SetValue("Shell", thisShell);
                }
                catch
                {
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns {0, -1} when registered, {1, days left} during trial and {2, 0} when expired.
        /// </summary>
        public int[] GetTrialStatus()
        {
            VariablesLib V = new VariablesLib();
            int[] Status = new int[2];
            Status[0] = 0;
            Status[1] = -1;
            // Registration only counts if the marker exists, the decoded code passes IsCodeValid
            // for the stored name, and Shell matches the marker's current creation time. Any
            // exception or mismatch falls through to the trial logic.
            if (File.Exists(V.Path.ApplicationPath + "\\" + registratedFile))
            {
                bool isRegistered = false;
                try
                {
                    RegistryKey Regedit = Registry.CurrentUser.OpenSubKey(V.Path.ProgramKey);
                    string RegName = (string)Regedit.GetValue("RegName");
                    string RegControlCode = (string)Regedit.GetValue("RegControlCode");
                    string RegShell = (string)Regedit.GetValue("Shell");
                    long code = long.Parse(RegControlCode);
                    code -= 12211458;
                    // Decrypt code
                    code = CodeControlToCode(code);
                        DateTime appCreationDate = File.GetCreationTime(V.Path.ApplicationPath + "\\" + registratedFile);
                    string thisShell = appCreationDate.Minute.ToString() + appCreationDate.Month.ToString() + appCreationDate.Day.ToString();
                    // Check code validity
                    if (IsCodeValid(RegName, code) && RegShell == thisShell)
                    {
                        isRegistered = true;
                    }
                }
                catch
                {
                }
                if (isRegistered)
                {
                    Status[0] = 0;
                    Status[1] = -1;
                    return Status;
                }
            }
            int trialDays;
            // Check trial status
            if (File.Exists(V.Path.ApplicationPath + "\\" + expiratedFile))
            {
                // 31 lies outside the trial range, so the expired marker alone ends the trial
                // without reading the registry.
                trialDays = 31;
            }
            else
            {
                // The zeros remain if the key or any value is missing or not an int. They then
                // fail the range check below, which restarts the trial from today.
                int sdg = 0;
                int sdm = 0;
                int sda = 0;
                try
                {
                    RegistryKey RegSD = Registry.CurrentUser.OpenSubKey(trialKey);
                    sdg = (int)RegSD.GetValue("sdg");
                    sdg -= 1059;
                    sdm = (int)RegSD.GetValue("sdm");
                    sdm -= 1042;
                    sda = (int)RegSD.GetValue("sda");
                    sda -= 1948;
                }
                catch
                {
                }
                // If any part is out of range, today's date is written with the same offsets and
                // the count starts at 0.
                if (sdg > 0 && sdg < 32 && sdm > 0 && sdm < 13 && sda > 1980 && sda < 3000)
                {
                    DateTime SD = new DateTime(sda, sdm, sdg);
                    DateTime ND = DateTime.Today;
                    TimeSpan TSp = ND - SD;
                    trialDays = TSp.Days;
                }
                else
                {
                    trialDays = 0;

                    DateTime now = DateTime.Today;
                    try
                    {
                        Registry.CurrentUser.CreateSubKey(trialKey);
                        // write
                        RegistryKey RegSD = Registry.CurrentUser.OpenSubKey(trialKey, true);
                        RegSD.SetValue("sdg", now.Day + 1059);
                        RegSD.SetValue("sdm", now.Month + 1042);
                        RegSD.SetValue("sda", now.Year + 1948);
                    }
                    catch
                    {
                    }
                }
            }
            // Days 0 to 30 give 30 minus days remaining, so day 0 leaves 30 and day 30 leaves 0. A
            // negative count, meaning a start date after today, is treated as expired.
            if (trialDays > -1 && trialDays < 31)
            {
                Status[0] = 1;
                Status[1] = 30 - trialDays;
                return Status;
            }
            try
            {
                // Once this marker exists, every later call reports expired until DoRegistration
                // deletes it.
                if (!File.Exists(V.Path.ApplicationPath + "\\" + expiratedFile))
                {
                    File.Create(V.Path.ApplicationPath + "\\" + expiratedFile);
                }
            }
            catch (Exception)
            {
            }
            Status[0] = 2;
            Status[1] = 0;
            return Status;
        }
    }
}
