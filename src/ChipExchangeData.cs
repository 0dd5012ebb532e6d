/// <summary>
/// Wraps a single SecretShopPro reference and adds no behavior.
/// </summary>
public class ChipExchangeData {

    public SecretShopPro mSecretShopPro;

}
