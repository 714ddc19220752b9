using UnityEngine;

namespace RenriNia
{
    // クリックの種類
    enum MouseButtonDown
    {
        /// <summary>
        /// Order gives left 0, right 1, middle 2.
        /// </summary>
        MBD_LEFT,       // 左
        MBD_RIGHT,      // 右
        MBD_MIDDLE,		// 中
    };
}
