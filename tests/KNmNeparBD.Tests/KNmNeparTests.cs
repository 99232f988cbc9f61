using System;
using System.Runtime.InteropServices;
using KNmNeparBD;
using Xunit;

namespace KNmNeparBD.Tests
{
    public class KNmNeparTests : IClassFixture<Servidor>
    {
        private readonly Servidor servidor;

        public KNmNeparTests(Servidor servidor)
        {
            this.servidor = servidor;
        }

        [Fact]
        public void ProgramLogin_devuelve_codigo_datos_y_error()
        {
            object datos;
            string error;
            using (KNmNepar nepar = servidor.Nuevo())
            {
                Assert.Equal(0, nepar.ProgramLogin(new object[] { "ana", "clave" }, out datos, out error));
                Assert.Equal(new object[] { "ana" }, (object[])datos);
                Assert.Equal("", error);

                Assert.Equal(1, nepar.ProgramLogin(new object[] { "ana", "" }, out datos, out error));
                Assert.Equal("Usuario o clave inválidos", error);
            }
        }

        [Fact]
        public void Generic_envia_el_arreglo_y_DBNull_como_vacio()
        {
            object datos;
            using (KNmNepar nepar = servidor.Conectar("clave"))
            {
                Assert.Equal(2, nepar.Generic(new object[] { "a", 7 }, out datos));
                Assert.Equal(new object[] { "a", 7 }, (object[])datos);

                // For DBNull.Value instead of an array, the expected echo { "" } and count 1 mean
                // the server received a one-element array holding an empty string.
                Assert.Equal(1, nepar.Generic(DBNull.Value, out datos));
                Assert.Equal(new object[] { "" }, (object[])datos);
            }
        }

        [Fact]
        public void BuscarFechaServidor_devuelve_la_fecha_del_servidor()
        {
            using (KNmNepar nepar = servidor.Conectar("clave"))
            {
                DateTime antes = DateTime.Now;
                DateTime fecha = nepar.BuscarFechaServidor();
                Assert.InRange(fecha, antes, DateTime.Now);
            }
        }

        [Fact]
        public void Empresa_RMT_salidas_y_EjecutarSQL()
        {
            object datos;
            string error;
            using (KNmNepar nepar = servidor.Conectar("clave"))
            {
                nepar.ActualizarSalidas("NMNEPAR");
                Assert.Equal(3, nepar.GenerarRMT(new object[] { "2026", "12", "01" }));
                nepar.AsignaEmpresa(new object[] { "EMP01" });

                Assert.Equal(0, nepar.EjecutarSQL(new object[] { "SELECT 1" }, out datos, out error));
                Assert.Equal(new object[] { "SELECT 1", "EMP01" }, (object[])datos);

                Assert.Equal(1, nepar.EjecutarSQL(new object[] { "" }, out datos, out error));
                Assert.Equal("Sentencia vacía", error);
            }
        }

        [Fact]
        public void BuscarPathProgramaArreglo_devuelve_las_rutas()
        {
            object datos;
            using (KNmNepar nepar = servidor.Conectar("clave"))
            {
                nepar.BuscarPathProgramaArreglo(new object[] { "NMNEPAR", "NMLIQUI" }, "", "A", "ana", out datos);
                Assert.Equal(new object[] { "NMNEPAR.exe", "NMLIQUI.exe" }, (object[])datos);
            }
        }

        [Fact]
        public void MIDAS_escribe_lee_y_ejecuta_por_IAppServer()
        {
            byte[] paquete = { 1, 2, 3 };
            object owner = null;
            object parametros = DBNull.Value;
            int cuenta;
            using (KNmNepar nepar = servidor.Conectar("clave"))
            {
                Midas.IAppServer appServer = nepar;
                Assert.Equal(DBNull.Value, appServer.AS_ApplyUpdates("Empleados", paquete, 0, out cuenta, ref owner));
                Assert.Equal(0, cuenta);

                // Params is passed here as DBNull.Value, while the WCF contract types it as
                // object[].
                Assert.Equal(paquete, appServer.AS_GetRecords("Empleados", -1, out cuenta, 0, null, ref parametros, ref owner));
                Assert.Equal(1, cuenta);
                Assert.Equal(paquete, appServer.AS_GetParams("Empleados", ref owner));
                Assert.Contains("Empleados", ((string)appServer.AS_GetProviderNames()).Split(','));

                Assert.Equal("", appServer.AS_DataRequest("Empleados", DBNull.Value));
                Assert.Equal(paquete, appServer.AS_RowRequest("Empleados", paquete, 1, ref owner));
                appServer.AS_Execute("Empleados", "DELETE FROM EMPLEADOS", ref parametros, ref owner);
            }
        }

        [Fact]
        public void Falla_del_servidor_llega_como_COMException_con_su_mensaje()
        {
            object owner = null;
            object parametros = new object[] { "x" };
            int cuenta;
            using (KNmNepar nepar = servidor.Conectar("clave"))
            {
                COMException error = Assert.Throws<COMException>(() => nepar.AS_GetRecords("NoExiste", -1, out cuenta, 0, "", ref parametros, ref owner));
                Assert.Equal("Proveedor no encontrado: NoExiste", error.Message);
            }
        }

        [Fact]
        public void Dispose_cierra_el_canal()
        {
            KNmNepar nepar = servidor.Conectar("clave");
            nepar.Dispose();
            Assert.Throws<COMException>(() => nepar.BuscarFechaServidor());
        }
    }
}
