// Stand-in for Java.Lang.Object, the base class of every Java-bound type in Xamarin.Android.
// Here it is a plain object with nothing in it.
namespace Java.Lang
{
    public class Object
    {
    }
}
