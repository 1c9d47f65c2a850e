// Stand-in for Android.Runtime (Xamarin.Android): the handle-ownership enum that the
// (IntPtr, JniHandleOwnership) constructors of bound types take.
namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2
    }
}
