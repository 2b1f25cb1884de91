namespace FENDEZA
{
    /// <summary>
    /// XItem.ItemType 的取值
    /// </summary>
    public static class ItemType
    {
        /// <summary>
        /// 行李
        /// </summary>
        public const int Baggage = 1;
        /// <summary>
        /// 便当
        /// </summary>
        public const int Bento = 2;
        /// <summary>
        /// 地图
        /// </summary>
        public const int Map = 3;
        /// <summary>
        /// 种子
        /// </summary>
        public const int Seed = 5;
    }
}
