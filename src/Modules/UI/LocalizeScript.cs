/*
 * Supplies the user-facing texts for update checks, downloads, maintenance, version and
 * client-repair prompts in the language set by LanguageSetting.CurrentLanguage. Every method
 * follows one pattern: it sets a Chinese fallback string, overwrites it in the switch case for the
 * current language, and returns it, so a language without a case gets the fallback. The methods
 * are static and independent, share no state and can be called in any order. Each reads the
 * current language at call time, so results follow a language change at once. No method returns
 * null or an empty string.
 */
using System;

namespace Modules.UI
{
    public class LocalizeScript
    {
        /// <summary>
        /// 正在下载，检查到新版本，下载新资源
        /// </summary>
        public static String CheckNewRes()
        {
            // The initial value doubles as the S_2 result, since that case assigns the same
            // literal, and as the result for any language that has no case.
            string content = "发现新版本，立即更新\n资源大小：";
            // Each text ends with a line break followed by a size label with nothing after it, so
            // the returned string carries no size value of its own.
            switch (LanguageSetting.CurrentLanguage)
            {
                case Language.S_2:
                    content= "发现新版本，立即更新\n资源大小：";
                    break;
                case Language.S_3:
                    // Only some texts end with a space after the colon (S_3, S_4, S_6, RU, TR),
                    // and the Chinese ones use a full-width colon, so any value a caller appends
                    // after the result is spaced differently per language.
                    content= "Updating the stage, get ready to shine…\n Resource size: ";
                    break;
                case Language.S_4:
                    content= "พบเวอร์ชั่นใหม่ อัพเดททันที\nขนาด : ";
                    break;
                case Language.S_5:
                    content= "Có phiên bản mới, update\n tài nguyên:";
                    break;
                case Language.S_6:
                    // S_3, S_6, RU, S_7 and TR get stage-themed wording about lighting the stage
                    // or getting ready to shine, while the others state that a new version was
                    // found.
                    content = "Upgrade cahaya panggung, siap menyinari penonton\nResources: ";
                    break;
                case Language.T_1:
                    content= "發現新版本，立即更新\n資源大小：";
                    break;
                case Language.K_1:
                    content= "새 버전이 발견되면 즉시 업데이트， \n 리소스 크기:";
                    break;
                case Language.RU:
                    content = "Обновление сцены, приготовьтесь блистать...\n Размер ресурса: ";
                    break;
                case Language.S_7:
                    content= "Actualizando el escenario. prepárate para brillar ...\nTamaño del recurso:";
                    break;
                case Language.P:
                    content= "Nova versão encontrada. atualize imediatamente\nData necessária:";
                    break;
                case Language.D:
                    content= "Suche eine neue Version, aktualisiere sie sofort\nRessourcengröße:";
                    break;
                case Language.TR:
                    content= "Sahne güncelleniyor, parlamaya hazır olun… \nKaynak boyutu: ";
                    break;
                // Default breaks without assigning, which is how unlisted languages keep the
                // fallback text.
                default:
                    break;
            }
            // Example: with CurrentLanguage set to K_1 the K_1 case overwrites content and that
            // string is returned; with a value that has no case, default leaves the initial
            // Chinese text in place.
            return content;
        }

        /// <summary>
        /// 提示
        /// </summary>
        public static String Notice()
        {
            // S_2 and T_1 both assign this same literal, so they return the fallback unchanged.
            string tip = "提示";
            switch (LanguageSetting.CurrentLanguage)
            {
                case Language.S_2:
                    tip = "提示";
                    break;
                case Language.S_3:
                    tip = "Notice";
                    break;
                case Language.S_4:
                    // S_4 gets the English word Tip, while S_3 gets the English word Notice.
                    tip = "Tip";
                    break;
                case Language.S_5:
                    tip = "Nhắc nhở";
                    break;
                case Language.S_6:
                    tip = "Memberi saran";
                    break;
                case Language.T_1:
                    tip = "提示";
                    break;
                case Language.K_1:
                    tip = "공지사항";
                    break;
                case Language.RU:
                    tip = "Уведомление";
                    break;
                case Language.S_7:
                    tip = "Aviso";
                    break;
                case Language.P:
                    tip = "Anúncio";
                    break;
                case Language.D:
                    tip = "Hinweis";
                    break;
                case Language.TR:
                    tip = "Uyarı";
                    break;
                default:
                    break;
            }
            // Every branch yields a single word or short phrase with no trailing punctuation.
            return tip;
        }

        /// <summary>
        /// 停服中
        /// </summary>
        public static String ServerStop()
        {
            // The fallback and the S_2 text are identical; T_1 holds the same message in
            // traditional characters.
            string tip = "停服维护中稍后再试!";
            // The switch is evaluated fresh on each call, so a language change made before this
            // runs is reflected in the maintenance message.
            switch (LanguageSetting.CurrentLanguage)
            {
                case Language.S_2:
                    tip = "停服维护中稍后再试!";
                    break;
                case Language.S_3:
                    tip = "Under maintenance. Please try again later.";
                    break;
                case Language.S_4:
                    tip = "กำลังปิดปรับปรุง โปรดลองใหม่ภายหลัง!";
                    break;
                case Language.S_5:
                    tip = "Đang bảo trì, thử lại sau!";
                    break;
                case Language.S_6:
                    // The S_6 text only says the server is under maintenance and, unlike the
                    // others, does not ask the user to retry later.
                    tip = "Server sedang dalam maintenance!";
                    break;
                case Language.T_1:
                    tip = "停服維護中稍後再試!";
                    break;
                case Language.K_1:
                    tip = "버전을 중지하고 점검 중 잠시 후에 다시 시도하십시오.";
                    break;
                case Language.RU:
                    tip = "На техобслуживании. Пожалуйста, повторите попытку позже";
                    break;
                case Language.S_7:
                    tip = "Bajo mantenimiento. Por favor intente nuevamente más tarde.";
                    break;
                case Language.P:
                    tip = "Tentaremos novamente mais tarde durante a parada de manutenção!";
                    break;
                case Language.D:
                    tip = "Versuche es später noch einmal, während der Dienst wegen Wartungsarbeiten nicht verfügbar ist!";
                    break;
                case Language.TR:
                    tip = "Sunucu bakım için kapalı ve daha sonra tekrar deneyin!";
                    break;
                default:
                    break;
            }
            // Text length varies widely by language (the D text is far longer than the S_6 one),
            // so a fixed-width label showing it can overflow for some languages.
            return tip;
        }
        /// <summary>
        /// 检查完成！
        /// </summary>
        public static String CheckFinish()
        {
            // S_2 repeats this fallback; S_3, S_6, RU, S_7 and TR end without an exclamation mark
            // while the others end with one, so an exact string comparison differs per language.
            string tip = "检查完成！";
            switch (LanguageSetting.CurrentLanguage)
            {
                case Language.S_2:
                    tip = "检查完成！";
                    break;
                case Language.S_3:
                    tip = "Checking completed";
                    break;
                case Language.S_4:
                    tip = "เรียบร้อย!";
                    break;
                case Language.S_5:
                    tip = "Kiểm tra xong!";
                    break;
                case Language.S_6:
                    tip = "Pemeriksaan selesai";
                    break;
                case Language.T_1:
                    tip = "檢查完成！";
                    break;
                case Language.K_1:
                    tip = "검사 완료!";
                    break;
                case Language.RU:
                    tip = "Проверка завершена";
                    break;
                case Language.S_7:
                    tip = "Comprobación completada";
                    break;
                case Language.P:
                    tip = "Inspeção completa!";
                    break;
                case Language.D:
                    tip = "Überprüfung abgeschlossen!";
                    break;
                case Language.TR:
                    tip = "Kontrol tamamlandı";
                    break;
                default:
                    break;
            }
            // The result depends only on the language; the method has no knowledge of whether a
            // check actually ran.
            return tip;
        }
        /// <summary>
        /// 检查资源失败
        /// </summary>
        public static String CheckFail()
        {
            // Only S_2, S_3 and TR have cases below; every other language, T_1 and K_1 included,
            // goes through default and returns this Chinese fallback.
            string tip = "检查资源失败！";
            switch (LanguageSetting.CurrentLanguage)
            {
                case Language.S_2:
                    tip = "检查资源失败！";
                    break;
                case Language.S_3:
                    tip = "Failed to check resources";
                    break;
                case Language.TR:
                    tip = "Kaynaklar kontrol edilemedi";
                    break;
                default:
                    break;
            }
            // Example: with CurrentLanguage RU no case matches, default leaves tip unchanged and
            // the fallback string is returned; with TR the TR case text replaces it.
            return tip;
        }
        /// <summary>
        /// 正在下载资源文件，请稍后...
        /// </summary>
        public static String Downloading()
        {
            // Most texts end with a colon, while S_3, S_6, RU, S_7 and TR return a complete phrase
            // ending in dots, so a caller appending progress after the result gets a colon-led
            // label only for the former.
            string tip = "正在下载：";
            switch (LanguageSetting.CurrentLanguage)
            {
                case Language.S_2:
                    tip = "正在下载：";
                    break;
                case Language.S_3:
                    tip = "Drilling and hammering…building the stage…";
                    break;
                case Language.S_4:
                    tip = "กำลังโหลด : ";
                    break;
                case Language.S_5:
                    tip = "Đang tải:";
                    break;
                case Language.S_6:
                    tip = "Sedang download resource game...";
                    break;
                case Language.T_1:
                    tip = "正在下載：";
                    break;
                case Language.K_1:
                    tip = "다운로드 중:";
                    break;
                case Language.RU:
                    tip = "Сверление и стук молотка... сцена строится...";
                    break;
                case Language.S_7:
                    tip = "Perforando y martillando ... construyendo el escenario ...";
                    break;
                case Language.P:
                    tip = "Baixando:";
                    break;
                case Language.D:
                    tip = "Wird heruntergeladen:";
                    break;
                case Language.TR:
                    // Example: CurrentLanguage TR gives "Kaynakları indirme …", a phrase with no
                    // colon, while D gives "Wird heruntergeladen:".
                    tip = "Kaynakları indirme …";
                    break;
                default:
                    break;
            }
            // The text carries no percentage or size; it is a bare label or phrase.
            return tip;
        }
        /// <summary>
        /// 版本过期
        /// </summary>
        public static String VersionLow()
        {
            // S_2 repeats the fallback and T_1 holds it in traditional characters; every text asks
            // the user to confirm and to reinstall after downloading.
            string tip = "当前版本过低，点击确定前往更新。请下载完成以后重新安装！";
            switch (LanguageSetting.CurrentLanguage)
            {
                case Language.S_2:
                    tip = "当前版本过低，点击确定前往更新。请下载完成以后重新安装！";
                    break;
                case Language.S_3:
                    // S_3, RU, S_7 and TR also tell the user to delete the old version before
                    // reinstalling; the other texts do not.
                    tip = "Version out of date. Tap to update.Pls delete the old version before re-install after download.";
                    break;
                case Language.S_4:
                    tip = "เวอร์ชั่นต่ำไป กรุณาคลิกตกลงเพื่อทำการอัพเดท ติดตั้งใหม่หลังจากดาวโหลดเสร็จสิ้น!";
                    break;
                case Language.S_5:
                    tip = "Phiên bản hiện tại quá thấp, bấm xác nhận để cập nhật. Xin tải xong rồi cài lại game!";
                    break;
                case Language.S_6:
                    tip = "Saat ini Versi terlalu rendah, Tekan Setuju menuju Perbarui . Silahkan instalasi ulang setelah selesai mengunduh!";
                    break;
                case Language.T_1:
                    tip = "當前版本過低，點擊確定前往更新。請下載完成以後重新安裝！";
                    break;
                case Language.K_1:
                    tip = "현재 버전이 너무 낮으면 업데이트로 가기를 클릭합니다.다운로드가 완료된 후 다시 설치하십시오!";
                    break;
                case Language.RU:
                    tip = "Версия устарела. Нажмите, чтобы обновить. Пожалуйста, удалите старую версию перед тем, как переустановить после загрузки.";
                    break;
                case Language.S_7:
                    tip = "Versión desactualizada. Toca para actualizar. Elimina la versión anterior antes de reinstalarla después de la descarga.";
                    break;
                case Language.P:
                    tip = "Versão atual está muito baixa. clique em OK para atualizar. Por favor. reinstale após o baixar!";
                    break;
                case Language.D:
                    tip = "Die aktuelle Version ist zu niedrig. Klicke zum Aktualisieren auf OK. Bitte nach dem Herunterladen neu installieren!";
                    break;
                case Language.TR:
                    tip = "Güncel olmayan sürüm. Güncellemek için dokunun.Lütfen indirdikten sonra yeniden yüklemeden önce eski sürümü silin.";
                    break;
                default:
                    break;
            }
            // Only the text is chosen here; confirming the dialog triggers nothing in this method.
            return tip;
        }
        //修复客户端提示
        public static String SureRepairClient()
        {
            // The fallback equals the S_2 case, and every text is phrased as a question ending in
            // a question mark.
            string tip = "确定要修复客户端吗？";
            switch (LanguageSetting.CurrentLanguage)
            {
                case Language.S_2:
                    tip = "确定要修复客户端吗？";
                    break;
                case Language.S_3:
                    tip = "Are you sure to repair client?";
                    break;
                case Language.S_4:
                    tip = "ต้องการซ่อม client หรือไม่?";
                    break;
                case Language.S_5:
                    tip = "Xác nhận sửa client không?";
                    break;
                case Language.S_6:
                    // S_6 gets the same English sentence as S_3 rather than text of its own.
                    tip = "Are you sure to repair client?";
                    break;
                case Language.T_1:
                    tip = "確定要修復客戶端嗎？";
                    break;
                case Language.K_1:
                    tip = "클라이언트를 복원하시겠습니까?";
                    break;
                case Language.RU:
                    tip = "Уверены, что хотите восстановить клиент?";
                    break;
                case Language.S_7:
                    tip = "¿Estás seguro de reparar al cliente?";
                    break;
                case Language.P:
                    tip = "Tem certeza de que deseja reparar o app?";
                    break;
                case Language.D:
                    tip = "Möchtest du den Client wirklich reparieren?";
                    break;
                case Language.TR:
                    tip = "Müşteriyi tamir edeceğinizden emin misiniz?";
                    break;
                default:
                    break;
            }
            // Because RepairClient switches on the same setting, this question and that title
            // match in language only if CurrentLanguage does not change between the two calls.
            return tip;
        }
        //修复客户端标题
        public static String RepairClient()
        {
            // S_2 repeats the fallback, and S_3 and S_6 share the English title.
            string tip = "修复客户端";
            switch (LanguageSetting.CurrentLanguage)
            {
                case Language.S_2:
                    tip = "修复客户端";
                    break;
                case Language.S_3:
                    tip = "Repair Client";
                    break;
                case Language.S_4:
                    tip = "ซ่อม client";
                    break;
                case Language.S_5:
                    tip = "Sửa Client";
                    break;
                case Language.S_6:
                    tip = "Repair Client";
                    break;
                case Language.T_1:
                    tip = "修復客戶端";
                    break;
                case Language.K_1:
                    tip = "클라이언트 복원";
                    break;
                case Language.RU:
                    tip = "Обслуживание клиентов";
                    break;
                case Language.S_7:
                    tip = "Reparar cliente";
                    break;
                case Language.P:
                    tip = "Reparar app";
                    break;
                case Language.D:
                    tip = "Client reparieren";
                    break;
                case Language.TR:
                    tip = "Onarım İstemcisi";
                    break;
                default:
                    break;
            }
            // Every branch returns a phrase without punctuation, suited to a heading.
            return tip;
        }

        public static String UpdateNotice()
        {
            // Returns the heading for an update announcement; S_2 and T_1 both assign this same
            // fallback literal.
            string tip = "更新公告";
            switch (LanguageSetting.CurrentLanguage)
            {
                case Language.S_2:
                    tip = "更新公告";
                    break;
                case Language.S_3:
                    tip = "Update Notice";
                    break;
                case Language.S_4:
                    tip = "อัพเดตประกาศ";
                    break;
                case Language.S_5:
                    tip = "Thông báo cập nhật";
                    break;
                case Language.S_6:
                    tip = "Buletin Update";
                    break;
                case Language.T_1:
                    tip = "更新公告";
                    break;
                case Language.K_1:
                    tip = "업데이트 공지";
                    break;
                case Language.RU:
                    // The RU and TR titles start in lowercase, unlike the other titles here in
                    // Latin script.
                    tip = "уведомление об обновлении";
                    break;
                case Language.S_7:
                    tip = "Aviso de Actualización";
                    break;
                case Language.P:
                    tip = "Atualizar anúncio";
                    break;
                case Language.D:
                    tip = "Ankündigung aktualisieren";
                    break;
                case Language.TR:
                    tip = "güncelleme bildirimi";
                    break;
                default:
                    break;
            }
            // The language is read once per call, and the returned string is not stored anywhere.
            return tip;
        }

        public static String CheckingRes()
        {
            // S_2 repeats this fallback, and T_1 holds the same sentence in traditional
            // characters.
            string tip = "正在检查资源是否是最新";
            switch (LanguageSetting.CurrentLanguage)
            {
                case Language.S_2:
                    tip = "正在检查资源是否是最新";
                    break;
                case Language.S_3:
                    // S_3, RU, S_7 and TR get a camera, light and sound phrase, while the others
                    // say resources are being checked for being current.
                    tip = "Checking camera, light, and sound…";
                    break;
                case Language.S_4:
                    tip = "กำลังทำการตรวจสอบอัพเดท";
                    break;
                case Language.S_5:
                    tip = "Đang kiểm tra tài nguyên có phải mới nhất không";
                    break;
                case Language.S_6:
                    tip = "Sedang memeriksa Sumber Daya apakah terbaru";
                    break;
                case Language.T_1:
                    tip = "正在檢查資源是否是最新";
                    break;
                case Language.K_1:
                    tip = "장원이 최신인지 검사 중...";
                    break;
                case Language.RU:
                    tip = "Проверяем камеру, свет и звук...";
                    break;
                case Language.S_7:
                    tip = "Comprobando cámara. luz y sonido ...";
                    break;
                case Language.P:
                    tip = "Verificando se o recurso está atualizado";
                    break;
                case Language.D:
                    tip = "Überprüfen, ob die Ressource aktuell ist";
                    break;
                case Language.TR:
                    tip = "Kamera, ışık ve ses kontrol ediliyor…";
                    break;
                default:
                    break;
            }
            // Every text describes a check in progress, and none includes a result or count.
            return tip;
        }
    }
}
