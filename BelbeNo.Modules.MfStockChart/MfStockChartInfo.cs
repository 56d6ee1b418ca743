/*
 * Plain data holder for one stored item of the module. CBO fills it from data readers by property
 * name, and the controller reads it for search indexing, export, add and update.
 */
using System;
namespace BelbeNo.Modules.MfStockChart
{
    public class MfStockChartInfo
    {
        private int _ModuleId;
        private int _ItemId;
        private string _Content;
        /// <summary>
        /// Holds a numeric user id, which is passed as the UserId argument of add and update.
        /// </summary>
        private int _CreatedByUser;
        /// <summary>
        /// Used as the publish date of search items. It stays DateTime.MinValue when the object is
        /// built by hand, as import does.
        /// </summary>
        private DateTime _CreatedDate;
        private string _CreatedByUserName;
        public MfStockChartInfo()
        {
        }
        
        public int ModuleId
        {
            get
            {
                return _ModuleId;
            }
            set
            {
                _ModuleId = value;
            }
        }
        
        public int ItemId
        {
            get
            {
                return _ItemId;
            }
            set
            {
                _ItemId = value;
            }
        }
        
        /// <summary>
        /// Add and update skip the store call when this is blank, and throw when it is null.
        /// </summary>
        public string Content
        {
            get
            {
                return _Content;
            }
            set
            {
                _Content = value;
            }
        }
        
        public int CreatedByUser
        {
            get
            {
                return _CreatedByUser;
            }
            set
            {
                _CreatedByUser = value;
            }
        }
        
        public DateTime CreatedDate
        {
            get
            {
                return _CreatedDate;
            }
            set
            {
                _CreatedDate = value;
            }
        }
        
        public string CreatedByUserName
        {
            get
            {
                return _CreatedByUserName;
            }
            set
            {
                _CreatedByUserName = value;
            }
        }
    }
}
