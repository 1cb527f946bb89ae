/*
 * A single signed coin change for the wallet; negative amounts record spending, and the
 * parameterless constructor leaves it at zero.
 */
namespace OBTARO.Facemania.Models
{
    public class PlayerWalletTransactionModel
    {
        [SerializeThis]
        private int _amount;

        public int Amount { get { return _amount; } }
        
        public PlayerWalletTransactionModel()
        {
        }

        public PlayerWalletTransactionModel(int amount)
        {
            _amount = amount;
        }

    }
}
