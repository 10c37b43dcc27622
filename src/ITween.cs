using System.Collections;
using UnityEngine;

/// <summary>
/// Key names for the parameters passed to iTween.
/// </summary>
public class iTweenKey
{
    /// <summary>
    /// Lets you specify an <see cref="EaseType"/> for simple easing, such as easeInOutQuad or easeOutExpo.  This is defined as a simple string and the class iTween.EaseType can be used as a guide.
    /// </summary>
    public const string EaseType = "easeType";

    /// <summary>
    /// Lets you specify a velocity that the object will be animated in.
    /// </summary>
    public const string Speed = "speed";
	
    /// <summary>
    /// Fractional time in seconds for the animation to complete.  If set, this value is used instead of speed, unless the callback function is called for tweening by changing a value, in which case time is ignored.
    /// </summary>
    public const string Time = "time";
	
    /// <summary>
    /// Additional time in seconds to wait before starting the animation.
    /// </summary>
    public const string Delay = "delay";

    /// <summary>
    /// Animate FROM whatever current value is applicable to TO. For translations, rotations, scaling, color, ticktock. For color, your color must be set to your "To" color first before the animation will begin. If you need to change your color prior to the animation beginning, try using ColorUpdate.
    /// </summary>
    public const string From = "from";
    
    /// <summary>
    /// Used to animate a color change in a GUIText or GUITexture object, or the material in either a Renderer or on a script in an object. When using namevaluecolor it is important that you set the "To" color prior to starting the script in case you want "From" to coincide with the current value.
    /// </summary>
    public const string To = "to";

    /// <summary>
    /// Defines how the tween loops.  If not set then it doesn't loop.  You can choose from the values none, loop, or pingPong.  iTweenLoopType can be used for assistance.
    /// </summary>
    public const string LoopType = "loopType";

    /// <summary>
    /// Rotate an object to face a certain direction.
    /// </summary>
    public const string LookTarget = "looktarget";
    
    /// <summary>
    /// Translate to a specified position using "to".
    /// </summary>
    public const string Position = "position";	
	
    /// <summary>
    /// Scale to tweens using "to". Changes object's localScale.
    /// </summary>
    public const string Scale = "scale";

    /// <summary>
    /// Define whether to translate and rotate an object in either local or world space. Defaults to Space.Self or local. For scale, the object is always transformed in local space.
    /// </summary>
    public const string Space = "space";
    
    /// <summary>
    /// Changes your object's color using "to" and "from". This also changes children. This does not work with GUITexture or GUIText if they are children of a camera.
    /// </summary>
    public const string ValueColor = "namevaluecolor";
    
    /// <summary>
    /// A function to call every time the class alters a value with a tween such as ValueTo. You can use anything but translation, rotation and scale for this value. This function checks this number of times per second. If this is set to "-1" then it checks it each frame instead (faster). The following arguments are passed in as a Hashtable (easiest to reference "args" which is the internal name used if you pass in your own Hashtable): newValue, value, oldValue. There is also a kwarg "onupdate". The keyword newValue provides a float or Vector3 value (depending on whether you passed an array to ValueTo's "from" and "to" values, the parameter "value" is the same as "newValue", "oldValue" provides last value but is rarely needed.
    /// </summary>
    public const string OnUpdate = "onupdate";
    
    /// <summary>
    /// The object that you want to have the "onupdate" function called on. This is paired with the "onupdate" parameter to call a function on another GameObject or Component. When onupdatetarget is null iTween will look for your function on an iTween object in the same GameObject as the method in which iTween was called.
    /// </summary>
    public const string OnUpdateTarget = "onupdatetarget";
    
    /// <summary>
    /// This parameter must contain a Hashtable with your parameters specified like they are for any ValueTo call, adding in your "onupdate" function callback. If you try to make a recursive call by making an "onupdate" call that contains another "onupdate" call which contains another... it will cause an error.
    /// </summary>
    public const string OnUpdateParams = "onupdateparams";
    
    /// <summary>
    /// A function to call when an animation begins. If a delay is specified this function is called when the delay completes.
    /// </summary>
    public const string OnStart = "onstart";

    /// <summary>
    /// The object that you want to have this "onstart" function called on. This is paired with the "onstart" parameter to call a function on another GameObject or Component. When onstarttarget is null iTween will look for your function on an iTween object in the same GameObject as the method in which iTween was called.
    /// </summary>
    public const string OnStartTarget = "onstarttarget";
    
    /// <summary>
    /// This parameter sends a Hashtable with your parameters specified similar to a call to iTween.MoveTo, with your onStart function callback added into it. This object is paired with the "onstart" parameter. Example wrapper: iTween.MoveTo(go,iTween.Hash(“x”,5,”time”,6,”onstart”,”myFunc”,”onstartparams”,iTween.Hash(“time”,3,”x”,6)));
    /// </summary>
    public const string OnStartParams = "onstartparams";

    /// <summary>
    /// A function to call when an animation completes. If no delay is specified to iTween: "onstart" will be called on the same frame that "oncomplete" is called. Otherwise you won't notice until the delay is completed.
    /// </summary>
    public const string OnComplete = "oncomplete";

    /// <summary>
    /// The object that you want to have the "oncomplete" function called on. This is paired with the "oncomplete" parameter to call a function on another GameObject or Component. When oncompletetarget is null iTween will look for your function on an iTween object in the same GameObject as the method in which iTween was called.
    /// </summary>
    public const string OnCompleteTarget = "oncompletetarget";
    
    /// <summary>
    /// This parameter sends a Hashtable with your parameters specified similar to a call to iTween.MoveTo, with your "oncomplete" function callback added into it. This object is paired with the "oncomplete" parameter. Example wrapper: iTween.MoveTo(go,iTween.Hash("x",5,"time",6,"oncomplete","myFunc","oncompleteparams",iTween.Hash(“time”,3,”x”,6)));
    /// </summary>
    public const string OnCompleteParams = "oncompleteparams";
}

/// <summary>
/// Loop types for the iTween "loopType" parameter.
/// </summary>
public class iTweenLoopType
{
    /// <summary>
    /// None - Play the tween once.
    /// </summary>
    public const string NONE = "none";

    /// <summary>
    /// Loop - When the animation completes, it starts over.
    /// </summary>
    public const string LOOP = "loop";

    /// <summary>
    /// PingPong - Play the animation forward then in reverse automatically.  Plays in the reverse direction until it has traveled the original distance.
    /// </summary>
    public const string PING_PONG = "pingPong";
}
