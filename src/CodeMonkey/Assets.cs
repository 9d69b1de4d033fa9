/*
 * Lazily provides one shared Assets instance: the first read of i clones a prefab loaded from
 * Resources, and later reads reuse that clone.
 */
using UnityEngine;

namespace CodeMonkey {
    public class Assets : MonoBehaviour {
        private static Assets _i;
        public static Assets i {
            get {
                if (_i == null) {
                    _i = Instantiate(Resources.Load<Assets>("CodeMonkeyAssets"));
                }
                return _i;
            }
        }
        
        public Sprite s_White;
        public Sprite s_Circle;
        public Material m_White;

    }

}
