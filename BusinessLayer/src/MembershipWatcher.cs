/*
 * Periodically updates membership states through a static repository with its own DatabaseContext,
 * shared by every run. Start launches a five-minute poll. On its first tick between 21:00 and
 * 21:59 local time, the poll starts a daily timer and disposes itself, so the check then runs once
 * a day at about that hour.
 */
using DataLayer;
using DataLayer.DAO.Repositories;
using System;
using System.Collections.Generic;
using System.Threading;

namespace BusinessLayer
{
    public class MembershipWatcher
    {
        private static readonly MembershipRepository _membershipRepository = new MembershipRepository(new DatabaseContext());
        private static Timer StartTimer;
        private static Timer MembershipTimer;
        public static void Start()
        {
            // The first tick comes after one second, then every 300000 ms (five minutes).
            StartTimer = new Timer(CheckTime, null, 1000, 300000);
        }
        private static void CheckTime(object state)
        {
            DateTime now = DateTime.Now;
            if (now.Hour >= 21 && now.Hour < 22)
            {
                MembershipTimer = new Timer(CheckMembership, null, 1000, 86400000);
                StartTimer.Dispose();
            }
        }
        private static void CheckMembership(object state)
        {
            DateTime now = DateTime.Now;
            IEnumerable<DataLayer.Models.Membership> memberships= _membershipRepository.Get();
            foreach (var membership in memberships)
            {
                // An end date before today marks the membership Expired. All updates are committed
                // by the one Save after the loop.
                if(membership.End.Date < now.Date)
                {
                    membership.State = DataLayer.Models.Membership.MembershipState.Expired;
                    _membershipRepository.Update(membership);
                }
                // Waiting and Expired memberships whose range covers today, its last day included,
                // become Active.
                if(membership.Start.Date <= now.Date && membership.End.Date >= now.Date && membership.State != DataLayer.Models.Membership.MembershipState.Active)
                {
                    membership.State = DataLayer.Models.Membership.MembershipState.Active;
                    _membershipRepository.Update(membership);
                }
            }
            _membershipRepository.Save();
        }
    }
}
