/*
 * Static logging entry point taking a message, a level and a skip-frame count.
 */
using UnityEngine;
public class Logger : MonoBehaviour {
    public static void Out( string log, LogLevel logLevel = LogLevel.DEBUG, int skipFrame =1 )
    {
        
    }
}
