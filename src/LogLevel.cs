/*
 * Log levels ordered RELEASE, ERROR, WARNING, DEBUG, with gaps between the numeric values.
 */
using UnityEngine;

using Network;




#region LogLevel
public enum LogLevel
{
    RELEASE = 0,
    ERROR = 1,
    WARNING = 5,
    DEBUG = 10,
}
#endregion
