/*
 * Component marking a GameObject as a weapon with an integer ID.
 */
using UnityEngine;

namespace ACTSystem
{
    /// <summary>
    /// 标记为武器
    /// </summary>
    public class ACTTagWeapon : MonoBehaviour
    {        				
         public int WeaponID = 0;
    }
}
