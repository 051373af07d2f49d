/*
 * Adds an integer ID to every CreateMembershipType field and rule, including the price range.
 */
namespace PresentationLayer.Models.MembershipModels
{
    public class EditMembershipType : CreateMembershipType
    {
        public int ID { get; set; }
    }
}
