/*
 * Carries one symbol-list entry between SymbolAdd and the controller. Each call reads only the
 * members it needs: add uses Flag, UserID, Symbol and Companyname, the lookup uses UserID, and
 * delete uses UserPortfolioID.
 */
namespace BelbeNo.Modules.MfStockChart
{
    public class UserPortfolio
    {
        private int _Flag;
        private int _UserPortfolioID;
        /// <summary>
        /// SymbolAdd sets this to -50 for the shared administrator list and to the member's own id
        /// otherwise.
        /// </summary>
        private int _UserID;
        private string _Symbol;
        /// <summary>
        /// Filled from the first field of the quote service's reply when a symbol is added.
        /// </summary>
        private string _Companyname;
        public UserPortfolio()
        {
        }
        
        public int Flag
        {
            get
            {
                return _Flag;
            }
            set
            {
                _Flag = value;
            }
        }
        
        public int UserPortfolioID
        {
            get
            {
                return _UserPortfolioID;
            }
            set
            {
                _UserPortfolioID = value;
            }
        }
        
        public int UserID
        {
            get
            {
                return _UserID;
            }
            set
            {
                _UserID = value;
            }
        }
        
        public string Symbol
        {
            get
            {
                return _Symbol;
            }
            set
            {
                _Symbol = value;
            }
        }
        
        public string Companyname
        {
            get
            {
                return _Companyname;
            }
            set
            {
                _Companyname = value;
            }
        }
    }
}
