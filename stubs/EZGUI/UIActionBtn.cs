// Stand-in for EZ GUI's UIActionBtn: a button acting on release, here the same as UIButton.
public class UIActionBtn : UIButton
{
}
