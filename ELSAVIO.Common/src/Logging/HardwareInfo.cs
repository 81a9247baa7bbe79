/*
 * Collects hardware and time-zone details from WMI classes through System.Management and turns
 * each into a short labelled text. Each method enumerates the instances of one class, appends
 * formatted text per instance and returns what it built. The methods share no state and can be
 * called in any order. A ManagementException is swallowed without logging, while any other
 * exception is passed to Logger.Error. In both cases the text collected so far is returned instead
 * of an exception being thrown.
 */
namespace ELSAVIO.Common.Logging
{
    using System;
    using System.Management;

    /// <summary>
    /// Reads hardware information of the system.
    /// </summary>
    public static class HardwareInfo
    {
        /// <summary>
        /// Gets the name of the base board.
        /// </summary>
        /// <returns></returns>
        public static string GetBaseBoard()
        {
            // Starts empty so that a query with no instances, or one that fails, yields an empty
            // string rather than null.
            string result = string.Empty;
            try
            {
                // mainboard
                ManagementClass mgmtClass = new ManagementClass("Win32_BaseBoard");
                foreach (ManagementObject item in mgmtClass.GetInstances())
                {
                    // Several instances are joined with no separator between them; a null
                    // Manufacturer makes ToString throw, which the general catch logs.
                    result += string.Format("Mainboard: {0}", item.GetPropertyValue("Manufacturer").ToString());
                }
            }
            catch (ManagementException)
            {
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Gets a list of disk drives
        /// </summary>
        /// <returns></returns>
        public static string GetDiskDrive()
        {
            // The label is set before the query, so it is returned even when no drive is found or
            // the query fails.
            string result = "Hard drives: ";
            try
            {
                // hard drives
                ManagementClass mgmtClass = new ManagementClass("Win32_DiskDrive");
                foreach (ManagementObject item in mgmtClass.GetInstances())
                {
                    // Size is in bytes and is divided by 1024 three times with integer division,
                    // so fractions are dropped: 500107862016 bytes gives 465 GB. Each entry ends
                    // with "; " as its separator.
                    result += string.Format("{0}, Size: {1} GB; ",
                            item.GetPropertyValue("Model").ToString(),
                            (Convert.ToInt64(item.GetPropertyValue("Size")) / 1024 / 1024 / 1024));
                }
            }
            catch (ManagementException)
            {
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return result;
        }

        /// <summary>
        /// Gets the processor information.
        /// </summary>
        /// <returns></returns>
        public static string GetProcessor()
        {
            string result = string.Empty;
            try
            {
                // processor
                ManagementClass mgmtClass = new ManagementClass("Win32_Processor");
                foreach (ManagementObject item in mgmtClass.GetInstances())
                {
                    // Runs once per Win32_Processor instance, and the blocks for several instances
                    // are joined without a separator.
                    result += string.Format("Processor: {0} - number of cores: {1} (physical), {2} (logical)",
                            item.GetPropertyValue("Name").ToString(),
                            item.GetPropertyValue("NumberOfCores").ToString(),
                            item.GetPropertyValue("NumberOfLogicalProcessors").ToString());
                }
            }
            catch (ManagementException)
            {
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return result;
        }


        /// <summary>
        /// Gets the name of the time zone.
        /// </summary>
        /// <returns></returns>
        public static string GetTimeZone()
        {
            string result = string.Empty;
            try
            {
                // timezone
                ManagementClass mgmtClass = new ManagementClass("Win32_TimeZone");
                foreach (ManagementObject item in mgmtClass.GetInstances())
                {
                    result += string.Format("Timezone: {0}", item.GetPropertyValue("Description").ToString());
                }
            }
            catch (ManagementException)
            {
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return result;
        }


        /// <summary>
        /// Gets the physical memory.
        /// </summary>
        /// <returns></returns>
        public static string GetPhysicalMemory()
        {
            // Holds the running total in bytes until the conversion after the loop.
            Int64 physical_Memory = 0;
            try
            {
                ManagementScope oMs = new ManagementScope();
                ObjectQuery oQuery = new ObjectQuery("SELECT Capacity FROM Win32_PhysicalMemory");
                ManagementObjectSearcher oSearcher = new ManagementObjectSearcher(oMs, oQuery);
                ManagementObjectCollection oCollection = oSearcher.Get();

                long rCapacity = 0;
                foreach (ManagementObject obj in oCollection)
                {
                    // Each Win32_PhysicalMemory instance reports one capacity in bytes, and adding
                    // them gives the total installed memory.
                    rCapacity = Convert.ToInt64(obj.Properties["Capacity"].Value);
                    physical_Memory = physical_Memory + rCapacity;
                }

                // The conversion is applied once to the total, so two capacities of 8589934592
                // bytes give 17179869184 bytes, which becomes 16 GB; integer division drops any
                // remainder.
                physical_Memory = physical_Memory / 1024 / 1024 / 1024;

            }
            catch (ManagementException)
            {

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }


            // The label is added here, so "RAM: 0 GB" results when no memory instance is reported.
            return string.Format("RAM: {0} GB", physical_Memory);
        }




        /// <summary>
        /// Gets the name of the gpu devices that are used in the system.
        /// </summary>
        /// <returns></returns>
        public static string GetGpuNames()
        {
            string result = string.Empty;
            try
            {
                // Unlike the other methods, this one has no separate ManagementException handler,
                // so every exception, that one included, is logged.
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_VideoController");
                foreach (ManagementObject mo in searcher.Get())
                {
                    // A separator is added only once a name is present, so names "A" then "B" give
                    // "A, B".
                    if (!string.IsNullOrWhiteSpace(result))
                    {
                        result += ", ";
                    }
                    result += mo.Properties["Name"].Value.ToString();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            // The "GPU: " label is always present, even when no controller was found or the query
            // failed.
            return string.Format("GPU: {0}", result);
        }
    }
}
