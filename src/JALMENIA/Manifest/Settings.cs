/*
 * Holds one compile-time version string constant.
 */
using UnityEngine;



namespace JALMENIA.Manifest 
{
    public class Settings
    {

        /// <summary>
        /// As a const, its value is compiled into each assembly that references it.
        /// </summary>
        public const string VERSION_NUMBER = "2.9/24";
        
    }
}
