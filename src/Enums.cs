namespace LaserProtect
{
    /// <summary>
    /// 激光雷达帧中的命令字
    /// </summary>
    public enum CommandEnum : byte
    {
        Query_ever = 0x01,
        Query_once = 0x02,
        chang_configure = 0x03,
        read_configure = 0x04,
        read_information = 0x05,
        Query_x_times = 0x11,
        Query_x_times_echo = 0x22
    }

    /// <summary>
    /// picMain_MouseUp中的工具：0 选择，1 自由画笔，2 直线，3 扇形，5 平移
    /// </summary>
    public enum enumToolType
    {
        Select = 0,
        Line = 2,
        Move = 5,
        Pie = 3,
        Black = 4,
        Freehand = 1
    }
}
