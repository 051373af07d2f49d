namespace PresentationLayer.Permit
{
    public partial class Thankyou
    {
        protected global::System.Web.UI.UpdatePanel upRegistration;

        public new Default1 Master
        {
            get
            {
                return ((Default1)(base.Master));
            }
        }
    }
}
