using System;
using System.Runtime.InteropServices;
using KNmNeparBD;
using Xunit;

namespace KNmNeparBD.Tests
{
    // Each client is connected before the server restarts, then makes its first call after it.
    public class ReconexionTests : IClassFixture<Servidor>
    {
        private readonly Servidor servidor;

        public ReconexionTests(Servidor servidor)
        {
            this.servidor = servidor;
        }

        [Fact]
        public void Tras_reiniciar_el_servidor_reconecta_o_avisa()
        {
            byte[] paquete = { 4, 5 };
            object owner = null;
            object parametros = DBNull.Value;
            object datos;
            string error;
            int cuenta;
            KNmNepar escribe = servidor.Conectar("clave");
            KNmNepar lee = servidor.Conectar("clave");
            KNmNepar sql = servidor.Conectar("clave");
            KNmNepar rechazado = servidor.Conectar("");
            KNmNepar nombres = servidor.Conectar("clave");
            KNmNepar login = servidor.Conectar("clave");
            escribe.AS_ApplyUpdates("Cargos", paquete, 0, out cuenta, ref owner);

            servidor.Reiniciar();

            Assert.Equal(DBNull.Value, escribe.AS_ApplyUpdates("Cargos", paquete, 0, out cuenta, ref owner));
            Assert.Equal(paquete, lee.AS_GetRecords("Cargos", -1, out cuenta, 0, null, ref parametros, ref owner));
            Assert.Equal(0, sql.EjecutarSQL(new object[] { "SELECT 2" }, out datos, out error));

            // This client logged in with an empty password, and after the restart the same
            // rejection is expected as a COMException.
            COMException rechazo = Assert.Throws<COMException>(() => rechazado.AS_GetRecords("Cargos", -1, out cuenta, 0, null, ref parametros, ref owner));
            Assert.Equal("Usuario o clave inválidos", rechazo.Message);

            // The message is expected to carry both "Timeout" and the Spanish inactivity text.
            COMException inactivo = Assert.Throws<COMException>(() => nombres.AS_GetProviderNames());
            Assert.Contains("Timeout", inactivo.Message);
            Assert.Contains("El tiempo de inactividad ha sido superado", inactivo.Message);

            // A login issued after the restart is expected to give code 1, datos 0 and a non-empty
            // error.
            Assert.Equal(1, login.ProgramLogin(new object[] { "ana", "clave" }, out datos, out error));
            Assert.Equal(0, datos);
            Assert.NotEmpty(error);
        }
    }
}
