namespace RECON_DAL.Models
{
    // The static expedient catalogues: an id and a name each.
    public class caExpedientStatusResponseModel_RECON_DAL : caCatalogResponseModel_RECON_DAL { }
    public class caExpedientJudgementResponseModel_RECON_DAL : caCatalogResponseModel_RECON_DAL { }
    public class caExpedientQualityResponseModel_RECON_DAL : caCatalogResponseModel_RECON_DAL { }
    public class caExpedientJurisdictionResponseModel_RECON_DAL : caCatalogResponseModel_RECON_DAL { }
    public class caExpedientConfModRevResponseModel_RECON_DAL : caCatalogResponseModel_RECON_DAL { }
    public class caExpedientResolutionResponseModel_RECON_DAL : caCatalogResponseModel_RECON_DAL { }
    public class caExpedientGenderResponseModel_RECON_DAL : caCatalogResponseModel_RECON_DAL { }
}
