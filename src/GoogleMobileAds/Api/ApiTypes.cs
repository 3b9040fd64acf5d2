/*
 * Declares ad positions and gender values, plus purchase types: ICustomInAppPurchase exposes a
 * product id and records one PurchaseResolutionType outcome.
 */
namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Top,
		Bottom,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight,
		Center
	}

	public enum Gender
	{
		Unknown,
		Male,
		Female
	}

	public interface ICustomInAppPurchase
	{
		string ProductId { get; }

		void RecordResolution(PurchaseResolutionType resolution);
	}

	public enum NativeAdType
	{
		CustomTemplate
	}

	public enum PurchaseResolutionType
	{
		Failure,
		Success,
		Cancelled,
		InvalidProduct
	}
}
