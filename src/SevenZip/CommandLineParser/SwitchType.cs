namespace SevenZip.CommandLineParser
{
    /// <summary>
    /// This enum defines type of the switch.
    /// </summary>
    public enum SwitchType
    {
        /// <summary>
        /// Simple switch type. The switch can be on (+) or off (-).
        /// The default state may be constant, off (-) or on (+).
        /// To set switch on, write next parameter to command line: "-<switch_identificator>".
        /// To set switch off, write next parameter to command line: "-<switch_identificator>-".
        /// </summary>
        Simple,
        /// <summary>
        /// The switch can be on (+) or off (-).
        /// The default state may be constant, off (-) or on (+).
        /// To set switch on, write next parameter to command line: "-<switch_identificator>".
        /// To set switch off, write next parameter to command line: "-<switch_identificator>-".
        /// After the sign of the switch additional character or string can be added. In this case value of string is set.
        /// </summary>
        PostMinus,
        /// <summary>
        /// Value for the switch is optional. The value must be an integer. 
        /// The command line parser will find minimal value that is greater than zero from the sequence of parameters.
        /// If value does not exist, the parser set default value of integer parameter.
        /// Example: if the switch type is set to PostLimitedString and limited string is "abc", the parser will recognize parameter "-axx5" as a switch finded.
        /// </summary>
        LimitedPostString,
        /// <summary>
        /// Value for the switch is optional. The value isn't limited by string. The value must be integer. 
        /// The command line parser will find minimal value that is greater than zero from the sequence of parameters.
        /// If value does not exist, the parser set default value of integer parameter.
        /// Example: if the switch type is set to PostString and there is a parameter "-asdfg555", integer value "555" will be recognized to switch with ID "a".
        /// Spaces isn't allowed in versions 4.52-4.54. This policy may be changed in future.
        /// </summary>
        UnLimitedPostString,
        /// <summary>
        /// The value of the switch is optional.
        /// The command line parser will find minimal value that is greater than zero from the sequence of parameters.
        /// If value of string does not exist, the command line parser set default value of integer parameter.
        /// Example: switch type set to "PostChar" and default integer value set to 99.
        /// If next parameter from command line will be "-x", the command line parser will set the value to 99.
        /// If next parameter from command line will be "-a7", the command line parser wil set the value to 7.
        /// </summary>
        PostChar,
    }
}
