using Soomla.Store;

/// <summary>
/// The app's store assets. Good 0 is the lifetime premium purchase that InAppManager buys and
/// checks.
/// </summary>
public class MyStore : IStoreAssets {

	public VirtualGood[] GetGoods(){
		return new VirtualGood[]{
			new VirtualGood("com.example.level.premium")
		};
	}
}
