/*
 * Tracks a coin balance as a list of signed transactions plus a base amount. The total is
 * recomputed on every query, and every change raises UpdateCoins with the new total.
 */
using System.Collections.Generic;

namespace OBTARO.Facemania.Models
{
    public delegate void PlayerModelUpdateCoinsEventHandler(int amount);

    public class PlayerWalletModel
    {
        [DoNotSerialize] public event PlayerModelUpdateCoinsEventHandler UpdateCoins;

        [SerializeThis] List<PlayerWalletTransactionModel> _transactions;
        [SerializeThis] PlayerWalletTransactionModel _initialBalanceTransaction;
        [SerializeThis] int _coins;

        public PlayerWalletModel()
        {
            _transactions = new List<PlayerWalletTransactionModel>();
        }

        public void Reset()
        {
            // Only the transaction list is emptied; _coins or the initial balance still count
            // toward the total afterwards.
            _transactions.Clear();
            UpdateBalance();
        }

        public void AddCoins(int amount)
        {
            _transactions.Add(new PlayerWalletTransactionModel(amount));
            UpdateBalance();
        }

        public bool UseCoins(int amount)
        {
            // Spending exactly the whole balance is allowed; a larger request is refused and
            // leaves the history untouched.
            if (GetNumberOfCoins() < amount)
            {
                return false;
            }

            _transactions.Add(new PlayerWalletTransactionModel(-amount));
            UpdateBalance();
            return true;
        }

        public void SetInitialBalance(int amount)
        {
            ZedLogger.Log("Set initial balance to: " + amount);
            _initialBalanceTransaction = new PlayerWalletTransactionModel(amount);
            UpdateBalance();
        }

        private void UpdateBalance()
        {
            if (UpdateCoins != null)
            {
                UpdateCoins(GetNumberOfCoins());
            }
        }

        public int GetNumberOfCoins()
        {
            int amount = 0;

            foreach (PlayerWalletTransactionModel transaction in _transactions)
            {
                amount += transaction.Amount;
            }

            // A positive _coins replaces the initial balance rather than adding to it:
            // transactions +50 and -20 with _coins 0 and initial 100 give 130, but with _coins 10
            // they give 40.
            if (_coins > 0)
            {
                amount += _coins;
            }
            else if (_initialBalanceTransaction != null)
            {
                amount += _initialBalanceTransaction.Amount;
            }

            return amount;
        }
    }
}
