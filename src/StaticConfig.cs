namespace com.soltalin.medical.jalvelor
{
    /// <summary>
    /// 固定配置
    /// </summary>
    public static class StaticConfig
    {
        /// <summary>
        /// 图像数大于该阈值的序列按帧读取，不整体缓存
        /// </summary>
        public static int threshold = 100;
    }
}
