using UnityEngine;

public class bgmManager : MonoBehaviour
{
        public static bgmManager Instance { get; private set; }

        private void Awake() 
        { 
            // If there is an instance, and it isn't me, delete myself.
    
            if (Instance != null && Instance != this) 
            { 
                // The check lets a duplicate from a reloaded scene remove itself, so one music
                // object carries on across scenes.
                Destroy(this.gameObject); 
            }
            else 
            { 
                Instance = this; 
            } 

            DontDestroyOnLoad(this.gameObject);
        }
}
