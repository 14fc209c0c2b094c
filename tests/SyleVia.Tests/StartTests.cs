using System;
using System.Threading;
using Xunit;

namespace SyleVia.Tests
{
    public class StartTests
    {
        /// <summary>
        /// The start body reads the settings on its worker and then raises the loaded event that
        /// allControls and allLibs wait for.
        /// </summary>
        [Fact]
        public void StartBodyLoadsSettingsAndRaisesLoadedEvent()
        {
            ManualResetEventSlim raised = new ManualResetEventSlim(false);
            EventHandler handler = (s, e) => raised.Set();
            jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.bncjhh388djjj34328usf3s += handler;
            try
            {
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.safdsakokk3okoksofd32();

                Assert.True(raised.Wait(TimeSpan.FromSeconds(30)));
                Assert.True(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.hhhhd883h4udhjjj3);
                Assert.NotNull(jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.jjjsd883jisjf993s);
            }
            finally
            {
                jdfkdsfjijio93rjikjdsifkjij32idsfjkjsdfks.bncjhh388djjj34328usf3s -= handler;
            }
        }
    }
}
