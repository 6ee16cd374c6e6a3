/*
 * Adds purchased currency to the player's wallet. Once the command instance is set up, it listens
 * for the store's purchase-complete event. For coins or stars, it raises the matching wallet
 * balance and the matching award counter by the same amount.
 */
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.command.impl;
//---------------------------------------------------

namespace MiroLor.Blitz
{
//-----------------------------------------------
public class Command_AddCash : Command<Command_AddCash>
{
// inner fields--------------------------------
// inner properties----------------------------

// override functions--------------------------
//--------------------------------------
public Command_AddCash()
{
}
//--------------------------------------
protected override void OnInstance()
{
  // invoke base
  base.OnInstance();

  // attach listeners
  Common.Store.onPurchaseProcessingComplete += Execute;
}
//--------------------------------------

// main functions------------------------------
//--------------------------------------
public void Execute(int currencyID, int cash)
{
  // do it
  var currency = (Model_Wallet.Currency)currencyID;

  // The int ID is cast to the currency enum. An ID that matches neither case falls through, so
  // nothing is credited or counted.
  switch (currency) {
  case Model_Wallet.Currency.Coins:
    Common.Wallet.sidCashCoins.IncValue(cash);
    Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerGotCoins, cash);
    break;
  case Model_Wallet.Currency.Stars:
    Common.Wallet.sidCashStars.IncValue(cash);
    Common.Awards.IncCounter(ModelItem_Award.Counters.PlayerGotStars, cash);
    break;
  }
}
//--------------------------------------
}
//--------------------------------------
}
