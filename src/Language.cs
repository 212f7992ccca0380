namespace ShadowPlay.Util
{
    //string 파일의 언어 요소 이름과 같음
    public enum Language
    {
        none,
        korean,
        english
    }
}
