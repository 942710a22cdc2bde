/*
 * Checks the bus shop. The movement component's index picks the bus on show, Buy_Btn takes that
 * bus's price from playerCash_script.Totalcash, and purchases are counted in the preference "P".
 * The tests set cash and the index directly, step frames, then read screen text and preferences.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	[Fact]
	public void Shop_browse_buy_with_cash_and_select_a_bus()
	{
		shop_script.active_bus = 0;
		Open("shop");
		movement shop = Find<movement>("movement");
		Assert.Equal("100", Text("cash"));
		// The shop opens at index 1 with 100 cash and no buy button.
		Assert.False(shop.Buy_btn.activeSelf);
		Host.Call("movement", "right_btn", "true");
		// The right button moves the index from 1 to 2 over 40 frames, which is active_bus 1.
		Host.Frames(40);
		Assert.Equal(2, shop.i);
		Assert.Equal(1, shop_script.active_bus);
		Assert.True(shop.Buy_btn.activeSelf && shop.Lock_btn.activeSelf);
		playerCash_script.Totalcash = 3000;
		Host.Call("movement", "Buy_Btn", null);
		Host.Frames(1);
		// 3000 − 2500 leaves 500, which is also saved encrypted; the purchase count goes to 1.
		Assert.Equal("500", Text("cash"));
		Assert.Equal("500", TripleDESEncryptor.Decrypt(ObscuredPrefs.GetString(TripleDESEncryptor.Encrypt("Cash", true)), true));
		Assert.Equal(1, ObscuredPrefs.GetInt("P"));
		Assert.Equal(2, ObscuredPrefs.GetInt("Player_Buses1"));
		Assert.False(shop.Buy_btn.activeSelf || shop.Lock_btn.activeSelf);
		shop_script.active_bus = 0;
		// select_car sets active_bus from the bus on show, even after active_bus was reset to 0.
		Host.Call("movement", "select_car", null);
		Assert.Equal(1, shop_script.active_bus);
		Host.Call("movement", "left_btn", "true");
		Host.Frames(40);
		Assert.Equal(1, shop.i);
	}

	[Fact]
	public void Shop_prices_by_index_and_no_cash_text_for_one_and_a_half_seconds()
	{
		Open("shop");
		movement shop = Find<movement>("movement");
		shop.i = 2;
		Host.Frames(1);
		Host.Call("movement", "Buy_Btn", null);
		Assert.Equal(100, playerCash_script.Totalcash);
		Assert.True(shop.nocash_txt.activeSelf);
		// The no-cash text is still visible after 70 frames and gone after 80.
		Host.Frames(70);
		Assert.True(shop.nocash_txt.activeSelf);
		Host.Frames(10);
		Assert.False(shop.nocash_txt.activeSelf);
		// Prices by index k + 2: one short leaves cash untouched, the exact price empties it, and
		// five buys bring P to 5.
		int[] price = { 2500, 7500, 15000, 30000, 50000 };
		for (int k = 0; k < price.Length; k++)
		{
			shop.i = k + 2;
			Host.Frames(1);
			playerCash_script.Totalcash = price[k] - 1;
			Host.Call("movement", "Buy_Btn", null);
			Assert.Equal(price[k] - 1, playerCash_script.Totalcash);
			playerCash_script.Totalcash = price[k];
			Host.Call("movement", "Buy_Btn", null);
			Assert.Equal(0, playerCash_script.Totalcash);
		}
		Assert.Equal(5, ObscuredPrefs.GetInt("P"));
	}
}
