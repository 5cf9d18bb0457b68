namespace FP_Printer_Installer
{
    /// <summary>
    /// ポート種別。値は PortSt の並び(USB, パラレル, シリアル, LAN)の位置と同じ
    /// </summary>
    public enum PDLink
    {
        USB = 0,
        PARA = 1,
        SERI = 2,
        WINTCP = 3
    }
}
