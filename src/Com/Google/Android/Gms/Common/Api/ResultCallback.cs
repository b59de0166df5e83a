/*
 * Declares a Result interface that exposes a Status, and a callback interface whose onResult
 * accepts only Result types.
 */
namespace Com.Google.Android.Gms.Common.Api
{
	 public interface Result
	{
		Com.Google.Android.Gms.Common.Api.Status getStatus();
	}
}
namespace Com.Google.Android.Gms.Common.Api
{
	 public interface ResultCallback<R> where R : Result
	{
		void onResult(R arg_Result_1);
	}
}
