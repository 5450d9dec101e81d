using RECON_DAL;
using RECON_DAL.Entities;

namespace RECON_BL
{
    public class log_RECON_BL
    {
        public void insert(tblLog logItem)
        {
            new database_RECON_DAL().insert<tblLog>("tblLog", logItem);
        }
    }
}
