/*
 * Serializable record of one level's settings: its number and description text, M4 and grenade
 * ammo counts, and flags for the level's modes. It provides getters for six of these fields.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using EasyMobile;

namespace LevelDataType
{
    /// <summary>
    /// The Serializable attribute lets Unity serialize the public fields, for example when they are
    /// edited as list entries in the inspector.
    /// </summary>
    [Serializable]
    public class LevelInformation 
    {
        public string levelNo;
        public string levelDescription;
        public int levelM4Ammo;
        public int levelGrenadeAmmo;
        
        public bool noWeapons;
        public bool sniperMode;
        public bool lowHealth;
        public bool premiumWeapon;
        public bool grenadeMode;
        public bool escapeMode;

        public string getLevelNo()
        {
            return levelNo;
        }

        public string getLevelDescription()
        {
            return levelDescription;
        }

        public int getLevelM4Ammo()
        {
            return levelM4Ammo;
        }

        public int getLevelGrenadeAmmo()
        {
            return levelGrenadeAmmo;
        }

        /// <summary>
        /// Returns the noWeapons field, so true means noWeapons is set for this level.
        /// </summary>
        public bool getWeaponStatus()
        {
            return noWeapons;
        }

        public bool getSniperStatus()
        {
            return sniperMode;
        }
    }
}
