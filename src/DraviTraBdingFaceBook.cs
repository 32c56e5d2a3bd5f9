/// <summary>
/// Binds the DraviTra account to Facebook: the Facebook SDK signs in for the binding.
/// </summary>
public class DraviTraBdingFaceBook
{
    private static DraviTraBdingFaceBook instance;

    public static DraviTraBdingFaceBook Getinstance()
    {
        if (instance == null)
        {
            instance = new DraviTraBdingFaceBook();
        }
        return instance;
    }

    public void goToBdingFBaccount()
    {
        FaceBookSdk.Bangding();
    }
}
