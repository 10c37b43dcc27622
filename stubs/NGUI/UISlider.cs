// Stand-in for NGUI's UISlider (not the toolkit itself): a progress bar the player drags; it keeps
// its value and runs onChange as UIProgressBar does.
public class UISlider : UIProgressBar
{
}
