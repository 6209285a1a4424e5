/*
 * Declares a generic callback that receives one value of a Result type through onResult.
 */
namespace Com.Google.Android.Gms.Common.Api
{
    public interface ResultCallback<R> where R:Result
    {
        void onResult(R arg_Result_1);
    }
}
