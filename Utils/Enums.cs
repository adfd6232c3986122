namespace Utils
{
    /// <summary>
    /// Panel colour format. One panel setting feeds both the graphics editor and DataPreparer, so the members
    /// that name the same panel share a value; (int) of a member is its bits per pixel.
    /// </summary>
    public enum newcolorMode
    {
        /// <summary>
        /// Members share values, so a switch cannot list, for example, both mono and V3.
        /// </summary>
        newclr_On = 0,
        newclr_Single = 1,
        newclr_Three = 3,
        V3 = 1,
        mono = 1,
        bit3 = 3,
        bit8 = 8
    }

    /// <summary>(int)mode - 1 is the number of PWM layers.</summary>
    public enum ColorLayering
    {
        /// <summary>
        /// With single there are two levels, so a channel becomes 0 or 255.
        /// </summary>
        single = 2
    }

    public enum LayeringStyle
    {
        pwm,
        onoff
    }
}
