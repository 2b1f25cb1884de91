using UnityEngine;
namespace FENDEZA
{
    /// <summary>
    /// Type tag for a stored data value. None is first and therefore zero, so it is the default
    /// when no type is set.
    /// </summary>
    public enum DataValueType
    {
        /// <summary>
        /// 未知
        /// </summary>
        None,
        /// <summary>
        /// 对象
        /// </summary>
        Object,
        /// <summary>
        /// 字符串
        /// </summary>
        String,
        /// <summary>
        /// 整型
        /// </summary>
        Int,
        /// <summary>
        /// 长整形
        /// </summary>
        Long,
        /// <summary>
        /// 双精度
        /// </summary>
        Double,
        /// <summary>
        /// 布尔型
        /// </summary>
        Boolean,
    }
}
