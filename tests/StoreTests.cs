/*
 * Tests the in-app purchase flow through Purchaser and the NoCodeIAP handlers. Real payments and
 * restores fail in the test player, so for those only the error text is checked. A successful
 * purchase is simulated by calling the store callbacks directly with a Product built in code.
 * Unlocking all characters must show the success panel, change the coin target to ∞ and still hold
 * after a restart.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class StoreTests
{
    static Purchaser Store => Object.FindObjectOfType<Purchaser>();

    /// <summary>
    /// Builds the non-consumable product for allCharactersID and passes it to ProcessPurchase, the
    /// same way the store would, without any payment.
    /// </summary>
    static void BuyAllCharactersAsTheStoreWouldAfterAPayment() =>
        Store.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition(Purchaser.allCharactersID, "store id", ProductType.NonConsumable))));

    [Fact]
    public void BuyingAllCharactersIsDeclinedUnpaidAndUnlocksEverySelectorOncePaid()
    {
        Game.Start();
        // Quits to the menu; the Step lets the menu appear before its buttons are tapped.
        Game.Tap("QuitButton");
        Game.Step();
        Game.Tap("SharkButton");
        // A locked character opens the purchase prompt instead of being selected.
        Assert.NotNull(Game.Find("IapPrompt"));

        Game.Tap("BuyButton");
        Assert.Null(Game.Find("IapPrompt"));
        // Here the real purchase is declined, and the reason appears as the error text.
        Assert.Equal("PaymentDeclined", Game.Text("IapErrorText"));
        // Tapping a selector while the error is showing closes the error.
        Game.Tap("SharkButton");
        Assert.Null(Game.Find("IapError"));
        Game.Tap("RestoreButton");
        Assert.Equal("RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer", Game.Text("IapErrorText"));
        Game.Tap("SharkButton");
        Game.Tap("CancelButton");
        Assert.Null(Game.Find("IapPrompt"));
        // Cancelling leaves the shark locked.
        Assert.False(Game.Find("SharkButton").GetComponent<PlayerSelectBtn>().playerEnabled);

        BuyAllCharactersAsTheStoreWouldAfterAPayment();
        Assert.NotNull(Game.Find("IapSuccess"));
        // Once everything is unlocked, the coin target shows ∞ instead of a number.
        Assert.Equal("0 / ∞", Game.Text("CoinCount"));
        Game.Tap("SharkButton");
        Assert.Equal(PlayerType.SHARK, PlayerMorphUtil.Instance.playerType);

        // After a restart that reads the save, every selector, the whale's included, is enabled
        // and the shark is still the chosen character.
        Game.Start(Application.persistentDataPath);
        Assert.True(Game.Find("WhaleButton").GetComponent<PlayerSelectBtn>().playerEnabled);
        Assert.Equal(PlayerType.SHARK, PlayerMorphUtil.Instance.playerType);
    }

    [Fact]
    public void TheCodelessButtonsHandlersUnlockOrShowTheReason()
    {
        Game.Start();
        var codeless = Object.FindObjectOfType<NoCodeIAP>();

        // The failure reason's enum name becomes the error text.
        codeless.OnPurchaseFailed(new Product(new ProductDefinition(Purchaser.allCharactersID, "store id", ProductType.NonConsumable)), PurchaseFailureReason.UserCancelled);
        Assert.Equal("UserCancelled", Game.Text("IapErrorText"));
        codeless.CancelPurchase();
        Assert.Null(Game.Find("IapError"));
        codeless.OnPurchaseSuccess();
        Assert.NotNull(Game.Find("IapSuccess"));
        Assert.True(Game.Find("SharkButton").GetComponent<PlayerSelectBtn>().playerEnabled);
    }

    [Fact]
    public void StoreErrorsAreShownToThePlayer()
    {
        Game.Start();

        Store.BuyConsumable();
        Assert.Equal("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase", Game.Text("IapErrorText"));
        // A product ID the Purchaser does not know is reported and unlocks nothing.
        Store.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition("coins", "store id", ProductType.Consumable))));
        Assert.Equal("ProcessPurchase: FAIL. Unrecognized product: 'coins'", Game.Text("IapErrorText"));
        Assert.False(Game.Find("SharkButton").GetComponent<PlayerSelectBtn>().playerEnabled);
        Store.OnInitializeFailed(InitializationFailureReason.AppNotKnown);
        Assert.Equal("OnInitializeFailed InitializationFailureReason:AppNotKnown", Game.Text("IapErrorText"));
    }
}
