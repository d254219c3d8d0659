using System.Configuration;

namespace DalbeNix
{
    /// <summary>
    /// User settings kept between runs: the display size and device name seen at the last first
    /// run, so a change of monitor or graphics card is noticed.
    /// </summary>
    internal sealed class Settings1 : ApplicationSettingsBase
    {
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int Width
        {
            get { return (int)this["Width"]; }
            set { this["Width"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int Height
        {
            get { return (int)this["Height"]; }
            set { this["Height"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Device
        {
            get { return (string)this["Device"]; }
            set { this["Device"] = value; }
        }
    }
}
