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
            int codigo;
            using (KNmNepar nepar = servidor.Conectar("ana", "clave", out codigo, out datos, out error))
            {
                Assert.Equal(0, codigo);
                Assert.Equal(new object[] { "ana" }, (object[])datos);
                Assert.Equal("", error);

                Assert.Equal(1, nepar.ProgramLogin(new object[] { "ana", "" }, out datos, out error));
                Assert.Equal("Usuario o clave inválidos", error);
            }
        }
    }
}
