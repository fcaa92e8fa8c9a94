/*
 * Declares class SQLProvidr holding an empty nested class Baglan.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.scripts
{
    public class SQLProvidr
    {
        
        public class Baglan
        {
          

        }
    }
}
