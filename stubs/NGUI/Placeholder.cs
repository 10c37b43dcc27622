public class NGUIPlaceholder { }
